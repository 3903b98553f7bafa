/*
 * Holds one native Android media player object with its ID and background-play flag; IsAllPaused
 * and WasPlaying are only initialised to false here.
 */
using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
    public class AndroidMediaPlayer
    {
        public AndroidJavaObject AndroidJavaObject;
        public int ID;
        public bool PlayInBackground;
        public bool IsAllPaused;
        public bool WasPlaying;

        public AndroidMediaPlayer(AndroidJavaObject androidJavaObject, int id, bool playInBackground)
        {
            AndroidJavaObject = androidJavaObject;
            ID = id;
            PlayInBackground = playInBackground;

            IsAllPaused = false;
            WasPlaying = false;
        }
    }
}
