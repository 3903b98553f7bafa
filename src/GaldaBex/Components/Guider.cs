/*
 * Removes its GameObject as soon as play starts, so the object is only seen while editing the
 * scene.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/Guider")]
    public class Guider : MonoBehaviour
    {

        void Start()
        {
            Destroy(gameObject);
        }
    }
}
