using System;
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
  /// <summary>
  /// MediaPlayer.OnPreparedListener does not show up as a proper class interface over JNI, so define one ourselves.
  /// https://developer.android.com/reference/android/media/MediaPlayer.OnPreparedListener
  /// </summary>
  public class OnPreparedListener : AndroidJavaProxy
  {
    public Action<int> Callback;

    public OnPreparedListener(Action<int> callback) : base("android.media.MediaPlayer$OnPreparedListener")
    {
      Callback = callback;
    }

    // Callback signature generated from javap:
    // javap -s android.media.MediaPlayer\$OnPreparedListener
    void onPrepared(AndroidJavaObject mediaPlayer)
    {
      // Passes the prepared player's audio session id, the same key OnCompletionListener passes,
      // so both events can be matched to one player.
      Callback(mediaPlayer.Call<int>("getAudioSessionId"));
    }
  }
}
