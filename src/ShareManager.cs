using UnityEngine;
using System.Collections;
using System.IO;

public class ShareManager : MonoBehaviour {

    // SCRIPT I USE TO SHARE BY MULTIPLATFORM


    // Enable Only If Is Adroit

#if (UNITY_ANDROID) && (!UNITY_EDITOR)
     public Texture2D promotionShot;

    public void SharePromotionShot (string message) {
        // Prepares Files:
        byte[] byteArray = promotionShot.EncodeToPNG ();
        string pathFile = Path.Combine (Application.persistentDataPath, "Fit.png");
        File.WriteAllBytes (pathFile, byteArray);

        AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
        intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
        AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + pathFile);
        intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), message);
        // EXTRA_SUBJECT subject
        intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), string.Empty);

        intentObject.Call<AndroidJavaObject> ("setType", "image/png");

        AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share Via");
        currentActivity.Call ("startActivity", chooser);
    }



    public void Share (string message) {
        StartCoroutine (ShareScreenshot (message));
    }
#endif 

    IEnumerator ShareScreenshot (string message) {
        // Wait For End Of Frame
        yield return new WaitForEndOfFrame ();


        // Take SS ,  store data
        Texture2D ss = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
        ss.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply ();
        byte[] byteArray = ss.EncodeToPNG ();
        Destroy (ss);
        string path = Path.Combine (Application.persistentDataPath, "Fit.png");
        File.WriteAllBytes (path, byteArray);
        

        // Android Share Intent

        // Create Intent
        AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
        intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));

        // Send Message
        AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + path);
        intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), message);

        // EXTRA_SUBJECT subject
        intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), string.Empty);

        intentObject.Call<AndroidJavaObject> ("setType", "image/png");

        AndroidJavaClass unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share Via");
        currentActivity.Call ("startActivity", chooser);
    }
}
