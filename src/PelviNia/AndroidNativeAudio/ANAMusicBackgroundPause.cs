using UnityEngine;

namespace PelviNia.AndroidNativeAudio
{
    /// <summary>
    /// Android native audio background pause.
    /// </summary>
    public class ANAMusicBackgroundPause : MonoBehaviour
    {
        /// <summary>
        /// Unity calls this on going to or returning from background. It is forwarded so native
        /// players pause along with the app.
        /// </summary>
        void OnApplicationPause(bool isPaused)
        {
            ANAMusic.OnApplicationPause(isPaused);
        }
    }
}
