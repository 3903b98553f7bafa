using System;
using UnityEngine;
using GaldaBex.MVC;


/// <summary>
/// Applies the quality level's resolution and effects. The first run records the native screen
/// size, which later runs scale from, and picks the quality from the processor.
/// </summary>
public class OnQualityChanged : Command
{
    public DataManager dataManager;
    public SnapFitCamera snapFitCamera;
    public SceneParticleGenerator sceneParticleGenerator;

    int originWidth;
    int originHeight;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // The native size is captured only once, so later resolution changes are not taken as the
        // native size; the processor picks the quality then too, so a later choice is kept.
        if (originWidth == 0)
        {
            originWidth = Screen.width;
            originHeight = Screen.height;

            if (SystemInfo.processorFrequency <= 1600)
                dataManager.playerData.quality = GameQuality.Lower;

            if (SystemInfo.processorFrequency > 1600)
                dataManager.playerData.quality = GameQuality.Medium;
        }


        Debug.Log("[Quality] Quality Setted to : " + dataManager.playerData.quality);

        // The game never upscales. A target taller than the native height keeps the native
        // resolution.
        if (TargetHeight > originHeight)
        {
            Debug.Log("[Quality] Resolution Setted to " + originWidth + "x" + originHeight);
            Screen.SetResolution(originWidth, originHeight, true, 60);
        }
        else
        {
            Debug.Log("[Quality] Resolution Setted to " + TargetWidth + "x" + TargetHeight);
            Screen.SetResolution(TargetWidth, TargetHeight, true, 60);
        }

        sceneParticleGenerator.blower.gameObject.SetActive(dataManager.CurrentQualityData.emitBlowerParticle);
        snapFitCamera.cover.GetComponent<Renderer>().enabled = dataManager.CurrentQualityData.showOverlayImage;
    }

    public int GetAndroidSDKLevel()
    {
        IntPtr VERSION = AndroidJNI.FindClass("android.os.Build$VERSION");
        IntPtr SDK_INT = AndroidJNI.GetStaticFieldID(VERSION, "SDK_INT", "I");
        int sdkLevel = AndroidJNI.GetStaticIntField(VERSION, SDK_INT);
        return sdkLevel;
    }

    /// <summary>
    /// Keeps the native aspect ratio. For example, native 1080x2340 with target height 1280 gives a
    /// factor of about 0.547 and a width of 591.
    /// </summary>
    public int TargetWidth
    {
        get
        {
            float firstPercent = (float)TargetHeight / (float)originHeight;
            return (originWidth * firstPercent).ToInt();
        }

    }
    public int TargetHeight
    {
        get
        {
            return dataManager.CurrentQualityData.targetHeightResolution;
        }
    }
}
