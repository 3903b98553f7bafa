/*
 * Enables every MonoBehaviour on its GameObject, itself included, delay seconds after Awake, so
 * components left disabled switch on later.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/ComponentWaker")]
    public class ComponentWaker : MonoBehaviour
    {

        public float delay = 5;
        void Awake()
        {
            // Awake runs even while this component is disabled, so the timer starts as long as the
            // GameObject is active.
            Invoke("WakeUp", delay);
        }

        void WakeUp()
        {
            var _components = GetComponents<MonoBehaviour>();
            foreach (var c in _components)
            {
                c.enabled = true;
            }
        }
    }
}
