using System.Collections.Generic;
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
    /// <summary>
    /// Android native music: keeps the native players and pauses them with the app.
    /// </summary>
    public static class ANAMusic
    {
        private static List<AndroidMediaPlayer> mediaPlayers = new List<AndroidMediaPlayer>();

        /// <summary>
        /// Going to the background pauses every playing player that may not play in the
        /// background; returning resumes exactly those.
        /// </summary>
        public static void OnApplicationPause(bool isPaused)
        {
            foreach (AndroidMediaPlayer mediaPlayer in mediaPlayers)
            {
                if (mediaPlayer.PlayInBackground)
                {
                    continue;
                }

                if (isPaused)
                {
                    if (mediaPlayer.IsAllPaused)
                    {
                        continue;
                    }
                    mediaPlayer.WasPlaying = mediaPlayer.AndroidJavaObject.Call<bool>("isPlaying");
                    if (mediaPlayer.WasPlaying)
                    {
                        mediaPlayer.AndroidJavaObject.Call("pause");
                    }
                    mediaPlayer.IsAllPaused = true;
                }
                else
                {
                    if (!mediaPlayer.IsAllPaused)
                    {
                        continue;
                    }
                    if (mediaPlayer.WasPlaying)
                    {
                        mediaPlayer.AndroidJavaObject.Call("start");
                    }
                    mediaPlayer.WasPlaying = false;
                    mediaPlayer.IsAllPaused = false;
                }
            }
        }
    }
}
