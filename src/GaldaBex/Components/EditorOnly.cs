/*
 * Deactivates its GameObject in Awake when running outside the Unity editor, so the object is only
 * present in editor play sessions.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/EditorOnly")]
    public class EditorOnly : MonoBehaviour
    {
        void Awake()
        {
            if (!Application.isEditor)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
