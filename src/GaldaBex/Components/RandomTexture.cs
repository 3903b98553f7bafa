/*
 * On Start, puts a texture chosen at random from textures onto a renderer's material, using this
 * object's Renderer when none is assigned.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/RandomTexture")]
    public class RandomTexture : MonoBehaviour
    {

        public Renderer targetRenderer;

        public Texture2D[] textures;

        // Use this for initialization
        void Start()
        {
            if (targetRenderer == null)
            {
                targetRenderer = GetComponent<Renderer>();
            }
            // The integer Range excludes its upper bound, so the index runs 0 to Length-1;
            // material gives this renderer its own material instance.
            targetRenderer.material.mainTexture = textures[UnityEngine.Random.Range(0, textures.Length)];
        }
    }
}
