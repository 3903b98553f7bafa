/*
 * Destroys its own GameObject a set number of seconds after Start; time defaults to 6 seconds.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/AutoDestroyer")]
    public class AutoDestroyer : MonoBehaviour
    {
        public float time = 6;

        void Start()
        {
            // Invoke finds Dispose by its name, so renaming that method silently stops the timer.
            Invoke("Dispose", time);
        }

        void Dispose()
        {
            Destroy(gameObject);
        }
    }
}
