/*
 * Logs the screen aspect ratio and device hardware details once at startup, then asks for a 60 fps
 * frame rate. Nothing is stored, so the method is only useful for its log output and the
 * frame-rate setting.
 */
using UnityEngine;
using GaldaBex.MVC;
using GameAnalyticsSDK;


public class QualityManager : MonoBehaviour {
    public DataManager dataManager;

    public void Initialize () {

        // Calculate ScreenRatio

        float ratio = (float)Screen.width / (float)Screen.height;
        // "F6" always gives at least four characters, so the Substring below cannot run out of
        // range.
        string ratioString = ratio.ToString ("F6");
        // Truncates rather than rounds: 1920/1080 = 1.777778 becomes "1.77", and 1080/1920 =
        // 0.562500 becomes "0.56".
        ratioString = ratioString.Substring (0, 4);
        Debug.Log("[QualityManager] Screen Ratio : " + ratioString);

        // Print Device Info

        Debug.Log ("[QualityManager] Processor Type : " + SystemInfo.processorType);
        Debug.Log ("[QualityManager] Procesor Count : " + SystemInfo.processorCount);
        Debug.Log ("[QualityManager] Processor Frequency : " + SystemInfo.processorFrequency);
        Debug.Log ("[QualityManager] Screen Resolution : " + Screen.width + " x " + Screen.height);

        Debug.Log ("[QualityManager] Graphics Device Name : " + SystemInfo.graphicsDeviceName);
        Debug.Log ("[QualityManager] Graphics Device Type : " + SystemInfo.graphicsDeviceType);

        Debug.Log ("[QualityManager] Graphics Shader Level : " + SystemInfo.graphicsShaderLevel);
        Debug.Log ("[QualityManager] Graphics Memory Size : " + SystemInfo.graphicsMemorySize);

        Debug.Log ("[QualityManager] Screen Resolution : " + Screen.width + " x " + Screen.height);

        // A request, not a guarantee; on platforms where vsync is active, Unity ignores this
        // setting.
        Application.targetFrameRate = 60; //set to 60 fps
    }


}
