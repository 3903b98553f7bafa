/*
 * Exposes a material's _Alpha shader property as a float, fetching the renderer and its material
 * on first use, and switches the renderer off when alpha is set to exactly zero so invisible
 * objects are not drawn.
 */
using UnityEngine;

public class TransparentObject : MonoBehaviour
{
    [System.NonSerialized] public Renderer rend;
    [System.NonSerialized] public Material material;

    public float alpha
    {
        get
        {
            if (material == null)
            {
                rend = GetComponent<Renderer>();
                // material gives this renderer its own instance, so alpha changes do not reach
                // other objects sharing the material.
                material = rend.material;
            }
            return material.GetFloat("_Alpha");
        }
        set
        {
            if (material == null)
            {
                rend = GetComponent<Renderer>();
                material = rend.material;
            }
            material.SetFloat("_Alpha", value);
            rend.enabled = value != 0 ? true : false;
        }
    }
}
