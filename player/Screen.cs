using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The text screen: what `show` and `show scene` print in place of the picture.
public static class TextScreen
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Show()
	{
		foreach (GameObject root in EngineHost.RootObjects.ToList())
		{
			Panels(root.transform, 1f);
		}
		if (EngineHost.GuiLabels != null && EngineHost.GuiLabels.Count > 0)
		{
			EngineHost.Print("[gui] labels: " + string.Join(" | ", EngineHost.GuiLabels));
		}
		if (EngineHost.GuiButtons != null && EngineHost.GuiButtons.Count > 0)
		{
			EngineHost.Print("[gui] buttons: " + string.Join(" | ", EngineHost.GuiButtons));
		}
		List<Component> live = SceneKit.LiveComponents();
		int blocks = live.Count(c => c is Block && c.gameObject.activeInHierarchy);
		int creatures = live.Count(c => c is Creature && c.gameObject.activeInHierarchy);
		Camera cam = Camera.main;
		string camera = cam == null ? "none" : V(cam.transform.position) + " fov " + F(cam.fieldOfView);
		EngineHost.Print("[scene] blocks " + blocks + " creatures " + creatures + " camera " + camera);
	}

	// Walks the hierarchy; each active CanvasGroup with effective alpha above 0 is a panel.
	static void Panels(Transform t, float alpha)
	{
		if (!t.gameObject.activeSelf || Flat(t))
		{
			return;
		}
		CanvasGroup group = t.GetComponent<CanvasGroup>();
		if (group != null)
		{
			alpha *= group.alpha;
			if (alpha > 0f)
			{
				EngineHost.Print("[panel] " + t.name);
				Contents(t);
			}
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Panels(t.GetChild(i), alpha);
		}
	}

	static void Contents(Transform t)
	{
		foreach (Component c in t.GetComponents<Component>())
		{
			TMPro.TextMeshProUGUI text = c as TMPro.TextMeshProUGUI;
			Button button = c as Button;
			Image image = c as Image;
			// A button's own image shows only when tinted (a marked choice, a greyed one).
			if (image != null && image.enabled && image.color.a > 0f && (t.GetComponent<Button>() == null || image.color != Color.white))
			{
				EngineHost.Print("  image " + t.name + " " + Hex(image.color));
			}
			// A partly filled image (the life heart) shows how full it is.
			if (image != null && image.enabled && image.fillAmount < 1f)
			{
				EngineHost.Print("  fill " + t.name + " " + F(image.fillAmount));
			}
			if (text != null && text.enabled && text.color.a > 0f)
			{
				EngineHost.Print("  text " + t.name + ": \"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
			}
			if (button != null && button.enabled && button.interactable)
			{
				EngineHost.Print("  button " + t.name);
			}
			if (c is InputField field)
			{
				EngineHost.Print("  field " + t.name + ": \"" + field.text + "\"");
			}
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf && !Flat(child) && child.GetComponent<CanvasGroup>() == null)
			{
				Contents(child);
			}
		}
	}

	// Scaled to nothing on either screen axis: not on screen (HomeUI hides its buttons so).
	static bool Flat(Transform t)
	{
		return t.localScale.x == 0f || t.localScale.y == 0f;
	}

	// Each active 3D object with a Renderer, Camera or Animator; its colour and texture, its animation state.
	public static void ShowScene()
	{
		foreach (Component c in SceneKit.LiveComponents())
		{
			if (!(c is Renderer || c is Camera || (c is Animator && !(c.transform is RectTransform))) || !c.gameObject.activeInHierarchy
				|| c.GetComponents<Component>().First(k => k is Renderer || k is Camera || k is Animator) != c)
			{
				continue;
			}
			Transform t = c.transform;
			string line = EngineHost.PathOf(t) + " pos " + V(t.position) + " rot " + V(t.eulerAngles) + " scale " + V(t.lossyScale);
			Renderer r = c.GetComponent<Renderer>();
			if (r != null && r.sharedMaterial != null)
			{
				Color k = TopColor(r.sharedMaterial);
				line += " color (" + F(k.r) + ", " + F(k.g) + ", " + F(k.b) + ", " + F(k.a) + ")";
				Texture texture = r.sharedMaterial.mainTexture;
				if (texture != null && !string.IsNullOrEmpty(texture.name))
				{
					line += " texture " + texture.name;
				}
				// The background's overlay scrolls and zooms through its texture offset.
				if (r.sharedMaterial.GetTexture("_OverlayTex") != null)
				{
					Vector2 o = r.sharedMaterial.GetTextureOffset("_OverlayTex");
					line += " overlay (" + F(o.x) + ", " + F(o.y) + ")";
				}
			}
			Animator animator = c.GetComponent<Animator>();
			if (animator != null)
			{
				line += " state " + animator.CurrentState + (animator.enabled ? "" : " (stopped)");
			}
			EngineHost.Print(line);
		}
	}

	// The colour seen on top: a gradient's upper colour (the background), a tint (scene particles), else the main colour.
	static Color TopColor(Material m)
	{
		foreach (string name in new[] { "_UpperColor", "_TintColor" })
		{
			if (m.HasProperty(name))
			{
				return m.GetColor(name);
			}
		}
		return m.color;
	}

	static string F(float f)
	{
		string s = f.ToString("F2", Inv);
		return s == "-0.00" ? "0.00" : s;
	}

	static string Hex(Color c)
	{
		return "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(x => Mathf.RoundToInt(x * 255f).ToString("x2")));
	}

	static string V(Vector3 v)
	{
		return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
	}
}
