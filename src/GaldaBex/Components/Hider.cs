/*
 * Shows or hides what this object's cameras draw by toggling each Camera on it and its children,
 * tracking the state so repeated calls do nothing.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/Hider")]
    public class Hider : MonoBehaviour
    {

        /// <summary>
        /// Starts as showing, so Show does nothing until Hide has run once.
        /// </summary>
        bool isShowing = true;

        public void Show()
        {
            if (isShowing)
            {
                return;
            }

            // Collected fresh on each call, so cameras added since the last call are included;
            // inactive children are skipped.
            var cameras = GetComponentsInChildren<Camera>();
            foreach (var c in cameras)
            {
                c.enabled = true;
            }
            isShowing = true;
        }

        public void Hide()
        {
            if (!isShowing)
            {
                return;
            }

            var cameras = GetComponentsInChildren<Camera>();
            foreach (var c in cameras)
            {
                c.enabled = false;
            }
            isShowing = false;
        }
    }
}
