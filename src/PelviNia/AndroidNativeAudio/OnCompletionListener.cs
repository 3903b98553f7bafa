using System;
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
  /// <summary>
  /// MediaPlayer.OnCompletionListener does not show up as a proper class interface over JNI, so define one ourselves.
  /// https://developer.android.com/reference/android/media/MediaPlayer.OnCompletionListener
  /// </summary>
  public class OnCompletionListener : AndroidJavaProxy
  {
    /// <summary>
    /// Invoked with the session id of the player that finished, never with the player object
    /// itself.
    /// </summary>
    public Action<int> Callback;

    /// <summary>
    /// The base string names the Java interface in binary form, where '$' marks
    /// OnCompletionListener nested in MediaPlayer.
    /// </summary>
    public OnCompletionListener(Action<int> callback) : base("android.media.MediaPlayer$OnCompletionListener")
    {
      Callback = callback;
    }

    // Callback signature generated from javap:
    // javap -s android.media.MediaPlayer\$OnCompletionListener
    void onCompletion(AndroidJavaObject mediaPlayer)
    {
      Callback(mediaPlayer.Call<int>("getAudioSessionId"));
    }
  }
}
