/*
 * Spins this object about one local axis by ratio degrees per physics step, so speed follows the
 * fixed timestep rather than frame rate: 0.01 at 50 steps per second is 0.5 degrees per second.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/TransformRotater")]
    public class TransformRotater : MonoBehaviour
    {

        public TransformAxis axis;

        public float ratio = 0.01f;

        void FixedUpdate()
        {
            if (axis == TransformAxis.X)
            {
                transform.Rotate(new Vector3(ratio, 0, 0));
            }
            if (axis == TransformAxis.Y)
            {
                transform.Rotate(new Vector3(0, ratio, 0));
            }
            if (axis == TransformAxis.Z)
            {
                transform.Rotate(new Vector3(0, 0, ratio));
            }
        }
    }
}
