using UnityEngine;

namespace GaldaBex.PostEffects
{
	/// <summary>
	/// Camera effect that blends the picture toward a colour: intensity 0 leaves the picture as it
	/// is, 1 covers it with the colour. The blend is drawn with the fade shader's material, through
	/// its _Color and _Intensity.
	/// </summary>
	public class CameraFader : MonoBehaviour
	{
		public Color color = Color.white;

		[SerializeField]
		private float _intensity;

		private Material material;

		void Awake()
		{
			material = new Material(Shader.Find("Hidden/GaldaBex/CameraFader"));
			intensity = _intensity;
		}

		public float intensity
		{
			get { return _intensity; }
			set
			{
				_intensity = value;
				material.SetColor("_Color", color);
				material.SetFloat("_Intensity", value);
			}
		}
	}
}
