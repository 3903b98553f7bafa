using System;
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
  /// <summary>
  /// SoundPool.OnLoadCompleteListener does not show up as a proper class interface over JNI, so define one ourselves.
  /// https://developer.android.com/reference/android/media/SoundPool.OnLoadCompleteListener.html
  /// </summary>
  public class OnLoadCompleteListener : AndroidJavaProxy
  {
    public Action<int> Callback;
   
    /// <summary>
    /// '$' in the base string marks the Java interface nested inside SoundPool.
    /// </summary>
    public OnLoadCompleteListener(Action<int> callback) : base("android.media.SoundPool$OnLoadCompleteListener")
    {
      Callback = callback;
    }

    // Callback signature generated from javap:
    // javap -s android.media.SoundPool\$OnLoadCompleteListener
    void onLoadComplete(
        AndroidJavaObject soundPool, 
        int sampleId,
        int status) // a zero value indicates success, or a non-zero value indicates error
    {
      // Only sampleId reaches the callback, so callers receive neither the pool nor the status
      // code.
      Callback(sampleId);
    }
  }
}
