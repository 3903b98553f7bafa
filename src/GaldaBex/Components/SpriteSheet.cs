/*
 * Animates a sprite sheet by moving a material texture's offset and scale across a grid of _uvTieX
 * by _uvTieY cells. Start computes the cell size and shows the first cell; StartAnimation then
 * calls UpdateTexture repeatedly at _fps, each call showing the cell at counter and advancing it.
 * Without isLoop the repeating call stops after the last cell.
 */
using UnityEngine;

namespace GaldaBex.Components
{
    [AddComponentMenu("GaldaBex/Components/SpriteSheet")]
    public class SpriteSheet : MonoBehaviour
    {

        public string textureName = "_MainTex";
        public int _uvTieX = 1;
        public int _uvTieY = 1;
        public int _fps = 10;

        public bool autoStart = true;

        public bool isLoop = true;

        private Vector2 _size;
        private Renderer _myRenderer;

        private int counter = 0;

        // Use this for initialization
        void Start()
        {
            // Cell size in UV units: 4 columns and 2 rows give 0.25 by 0.5.
            _size = new Vector2(1.0f / _uvTieX, 1.0f / _uvTieY);
            _myRenderer = GetComponent<Renderer>();
            if (_myRenderer == null)
            {
                // Turns itself off when no Renderer is present, so UpdateTexture never runs
                // without one.
                enabled = false;
                return;
            }

            UpdateTexture();
            counter = 0;

            if (autoStart)
            {
                StartAnimation();
            }
        }

        public void StartAnimation()
        {
            counter = 0;
            UpdateTexture();
            // UpdateTexture advances counter, so it is zeroed again and the first repeat, 0.1 s
            // later, shows cell 0 once more.
            counter = 0;
            InvokeRepeating("UpdateTexture", .1f, 1.0f / _fps);
        }

        public void StopAnimation()
        {
            CancelInvoke("UpdateTexture");
        }

        void UpdateTexture()
        {
            var index = counter % (_uvTieX * _uvTieY);
            var indexX = index % _uvTieX;
            var indexY = index / _uvTieX;

            // Cells run left to right from the top row down; UV origin is bottom-left, so row
            // indexY starts at 1 minus (indexY+1) heights. With 4 by 2, index 5 is column 1, row
            // 1, offset (0.25, 0).
            Vector2 offset = new Vector2(indexX * _size.x, 1 - _size.y - indexY * _size.y);

            _myRenderer.material.SetTextureOffset(textureName, offset);
            _myRenderer.material.SetTextureScale(textureName, _size);

            counter++;

            // Stops after every cell has shown once; with isLoop the modulo above wraps counter
            // back to the first cell.
            if (counter >= _uvTieX * _uvTieY && !isLoop)
            {
                StopAnimation();
            }
        }
    }
}
