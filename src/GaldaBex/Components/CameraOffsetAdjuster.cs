/*
 * Drives targetCamera's view matrix from this object's transform, shifting the view by offset,
 * each frame in edit and play mode.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/CameraOffsetAdjuster")]
    [ExecuteInEditMode]
    public class CameraOffsetAdjuster : MonoBehaviour
    {

        public Camera targetCamera;
        public Vector3 offset = new Vector3(0,1,0);

        void Update()
        {
            if (targetCamera == null)
            {
                return;
            }

            // X and Y of the offset are negated and Z kept; the Z scale of -1 turns to the
            // camera-space convention where the camera looks down negative Z. With the default
            // (0,1,0) the view acts as if the camera sat one unit up.
            var p = new Vector3(-offset.x, -offset.y, offset.z);

            var m = Matrix4x4.TRS(p, Quaternion.identity, new Vector3(1, 1, -1));
            targetCamera.worldToCameraMatrix = m * transform.worldToLocalMatrix;
        }
    }
}
