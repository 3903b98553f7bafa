/*
 * Keeps its GameObject alive across scene loads by marking it in Awake to survive them.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/UnDestroyer")]
    public class UnDestroyer : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
