/*
 * Drives a background material. ApplyTheme takes a gradient texture and an overlay texture from
 * the theme. ApplyColor and NextColor tween the upper and lower colors, sampled from one column of
 * that texture. Update scrolls the overlay each frame from X, Y, the current scale, the aspect
 * ratio and a fall offset that keeps growing. The scroll methods shift X by a relative amount.
 */
using DG.Tweening;
using UnityEngine;

public class BackGround : MonoBehaviour
{
	public Texture2D colorTexture;

	private int itemCount;

	private int index;

	private Renderer rend;

	private Material material;

	private float scale = 1;

	private float ratio = 1;

	public float X { get; set; }
	public float Y { get; set; }

	void Awake()
	{
		rend = GetComponent<Renderer>();
		material = rend.material;
		// ratio is 1 when the x/z scale equals 0.5625, and it stretches the overlay's horizontal
		// tiling and offset to match the object's proportions.
		ratio = (transform.localScale.x / transform.localScale.z) / 0.5625f;
	}

	public float fallSpeed;
	private float falling = 0;
	public void ApplyTheme(ThemeData themeData) {
		index = 0;
		itemCount = themeData.BlockSkin.blockSkinItemDatas.Length;
		colorTexture = themeData.BlockSkin.bgColorTexture;
		ApplyColor();

		// Reapplying the same overlay returns early, so the fade-in below only runs when the
		// overlay actually changes.
		if(material.GetTexture("_OverlayTex") == themeData.BlockSkin.bgOverlayTexture)
			return;

		material.SetTexture("_OverlayTex", themeData.BlockSkin.bgOverlayTexture);
		OverlayAlpha = 0;
		DOTween.To(()=> OverlayAlpha, x=> OverlayAlpha = x, 1, 0.25f).SetEase(Ease.Linear);
	}

	public void Reset()
	{
		Scale = 0.7f;
		X = 0;
		Y = 0;
	}

	void Update()
	{
		// The offset subtracts part of the scaled tiling so the overlay stays centered around X,Y.
		// falling grows by fallSpeed per second without being wrapped.
		material.SetTextureOffset("_OverlayTex", new Vector2(X-scale/4.0f*ratio, Y-scale/2+falling));
		falling += fallSpeed * Time.deltaTime;
	}

	public void ScrollLeft(float duration)
	{
		DOTween.To(() => X, x => X = x, -0.05f, duration).SetEase(Ease.InOutSine).SetRelative();
	}

	public void ScrollRight(float duration)
	{
		DOTween.To(() => X, x => X = x, 0.05f, duration).SetEase(Ease.InOutSine).SetRelative();
	}

	public void ApplyColor()
	{
		// Each skin item owns an equal-width column of the color texture. With 4 items and index
		// 2, u is 0.5, sampled near the top (v 0.9) for the upper color and near the bottom (v
		// 0.1) for the lower color.
		var s = 1f / itemCount;
		var topColor = colorTexture.GetPixelBilinear(s * index, 0.9f);
		var bottomColor = colorTexture.GetPixelBilinear(s * index, 0.1f);
		DOTween.To(()=> UpperColor, x=> UpperColor = x, topColor, 0.5f);
		DOTween.To(()=> BottomColor, x=> BottomColor = x, bottomColor, 0.5f);
	}

	public void NextColor()
	{
		index++;
		// index wraps to 0 after the last item, so the colors cycle.
		if(index == itemCount) {
			index = 0;
		}
		ApplyColor();
	}

	public Color UpperColor
	{
		get { return material.GetColor("_UpperColor"); }
		set { material.SetColor("_UpperColor", value); }
	}

	public Color BottomColor
	{
		get { return material.GetColor("_BottomColor"); }
		set { material.SetColor("_BottomColor", value); }
	}

	public float OverlayAlpha
	{
		get { return material.GetFloat("_OverlayAlpha"); }
		set { material.SetFloat("_OverlayAlpha", value); }
	}

	public float Scale
	{
		get { return scale; }
		set {
			scale = value;
			material.SetTextureScale("_OverlayTex", new Vector2(scale / 2.0f * ratio, scale));
		}
	}
}
