/*
 * Places this object distance units in front of parentCamera and scales it to cover that camera's
 * view at that depth, every frame in edit and play mode.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/CameraFOVFitter")]
    [ExecuteInEditMode]
    public class CameraFOVFitter : MonoBehaviour
    {

        public Camera parentCamera;
        public float distance;
        public float multiplier = 1.0f;

        // Update is called once per frame
        void Update()
        {
            if (parentCamera == null)
            {
                return;
            }

            var c = parentCamera;

            // Projects the bottom-left, bottom-right and top-left screen corners onto the plane at
            // distance to measure the visible world width along X and height along Y.
            var q1 = c.ScreenToWorldPoint(new Vector3(0, 0, distance));
            var q2 = c.ScreenToWorldPoint(new Vector3(Screen.width, 0, distance));
            var q3 = c.ScreenToWorldPoint(new Vector3(0, Screen.height, distance));

            var w = q2.x - q1.x;
            var h = q3.y - q1.y;

            // This lands in front of the camera only when the object is parented to it, since it
            // sets the local position.
            transform.localPosition = new Vector3(0, 0, distance);
            // Scale goes on X and Z with Y left at 1, each extent divided by 10: a view 20 wide
            // and 12 high gives scale 2 by 1.2 at multiplier 1.
            transform.localScale = new Vector3(w / 10.0f * multiplier, 1, h / 10.0f * multiplier);
        }
    }
}
