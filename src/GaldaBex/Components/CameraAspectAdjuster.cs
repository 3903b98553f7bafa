/*
 * Sets the attached Camera's aspect ratio to the aspect field on Start and again every frame, in
 * edit mode as well as play mode, so inspector edits show at once.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/CameraAspectAdjuster")]
    [RequireComponent(typeof(Camera))]
    [ExecuteInEditMode]
    public class CameraAspectAdjuster : MonoBehaviour
    {

        public float aspect = 1.0f;

        // Use this for initialization
        void Start()
        {
            GetComponent<Camera>().aspect = aspect;
        }

        // Update is called once per frame
        void Update()
        {
            GetComponent<Camera>().aspect = aspect;
        }
    }
}
