/*
 * Each frame turns this object to face target, then moves it onto the target's position.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/Follower")]
    public class Follower : MonoBehaviour
    {

        public Transform target;

        void Update()
        {
            // The turn comes first; once both share a position there is no direction left to look
            // along.
            transform.LookAt(target);
            transform.position = target.position;
        }
    }
}
