using System.Reflection;
using GaldaBex.Components;
using UnityEngine;

// The main scene's assets that hold prefabs or textures, as the editor keeps them: block sets, themes with
// their skins and creatures, and the effects the commands instantiate. Textures are blank placeholders.
public static class Prefabs
{
	// Block sets hold at least 81 entries: DataManager.GetBlock takes index 80 from the next set.
	const int BlockSetLength = 82;
	/// <summary>
	/// This is the number of gradient columns, and of item looks per skin.
	/// </summary>
	const int SkinItems = 4;

	public static BlockSetData[] BlockSets;
	public static ThemeData[] Themes;
	public static GameObject FittingEffect, SwapEffect, CoinEffect, FittingFailEffect, UnlockEffect;

	static Mesh ringMesh, innerMesh, planetMesh, guideMesh, lineMesh, creatureMesh, iconMesh;
	static Material topMaterial, sideMaterial, innerMaterial, fitGuideMaterial, lineMaterial, lockMaterial;
	static Texture2D matcap;
	static BlockSkinData lockedSkin;

	public static void Build()
	{
		// Meshes hang below their pivot: the top is at y 0 (creatures and icons stand on it).
		ringMesh = Cylinder("Ring", 1f, 0.8f, 0f, 1f);
		innerMesh = Cylinder("RingInner", 0.8f, 0f, 0f, 1f);
		planetMesh = Cylinder("Planet", 1f, 0f, 0f, 1f);
		guideMesh = Cylinder("FitGuide", 0.9f, 0f, 0f, 1f);
		// This is a thin band from radius 0.95 to 1.05 around the ring's outer edge at 1, 0.02
		// high.
		lineMesh = Cylinder("FittingLine", 1.05f, 0.95f, 0f, 0.02f);
		// With top 0.6 and height 0.6 the body spans y 0 to 0.6, so it stands on its pivot instead
		// of hanging below it.
		creatureMesh = Cylinder("Creature", 0.3f, 0f, 0.6f, 0.6f);
		// This spans y 0.75 to 1, above the creature's top at 0.6.
		iconMesh = Cylinder("LockIcon", 0.15f, 0f, 1f, 0.25f);

		matcap = Texture("Matcap", new Color(0.8f, 0.8f, 0.8f));
		topMaterial = Mat("BlockTop", Color.grey);
		sideMaterial = Mat("BlockSide", Color.grey);
		innerMaterial = Mat("BlockInner", Color.grey);
		// Each block material gets its own blank main texture. All three share the one matcap.
		foreach (Material m in new[] { topMaterial, sideMaterial, innerMaterial })
		{
			m.SetTexture("_MainTex", Texture("Blank", Color.white));
			m.SetTexture("_MatCap", matcap);
		}
		fitGuideMaterial = Mat("FitGuide", new Color(1f, 1f, 1f, 0.5f));
		fitGuideMaterial.SetFloat("_Alpha", 0f);
		fitGuideMaterial.SetFloat("_Speed", 1f);
		fitGuideMaterial.SetFloat("_Solid", 0f);
		lineMaterial = Mat("FittingLine", Color.white);
		lineMaterial.SetFloat("_Alpha", 0f);
		lockMaterial = Mat("LockIcon", new Color(1f, 0.85f, 0.2f));

		// Each set fills its 82 entries by cycling its rings.
		BlockSets = new BlockSetData[]
		{
			BlockSet("BlockSetA", Block("PlanetA", true, 60f), Block("RingHexA", false, 60f), Block("RingOctA", false, 45f)),
			BlockSet("BlockSetB", Block("PlanetB", true, 90f), Block("RingSquareB", false, 90f), Block("RingHexB", false, 60f))
		};

		// This is built once and shared by every theme as its locked skin.
		lockedSkin = Skin("Locked", new Color(0.35f, 0.35f, 0.4f), new Color(0.15f, 0.15f, 0.18f));
		// Index 0 is the Default theme, which the test scenes take. Only Default themes lack the
		// lock icon.
		Themes = new ThemeData[]
		{
			Theme("Bunny", PurchaseType.Default, 0, new Color(1f, 0.75f, 0.8f), new Color(0.55f, 0.8f, 1f)),
			Theme("Cat", PurchaseType.Coin, 300, new Color(1f, 0.8f, 0.45f), new Color(0.9f, 0.5f, 0.4f)),
			Theme("Penguin", PurchaseType.Facebook, 0, new Color(0.6f, 0.85f, 1f), new Color(0.3f, 0.45f, 0.9f)),
			Theme("Fox", PurchaseType.Instagram, 0, new Color(1f, 0.6f, 0.3f), new Color(0.8f, 0.3f, 0.6f)),
			Theme("Bear", PurchaseType.Coin, 500, new Color(0.75f, 0.6f, 0.45f), new Color(0.4f, 0.7f, 0.45f)),
			Theme("Dragon", PurchaseType.Challenge, 0, new Color(0.75f, 0.55f, 1f), new Color(0.35f, 0.2f, 0.6f))
		};

		// A lifetime of 0 adds no AutoDestroyer. Swap and Unlock copies remove themselves after
		// 1.5 and 3 seconds.
		FittingEffect = Effect("FittingEffect", 0f);
		SwapEffect = Effect("SwapEffect", 1.5f);
		CoinEffect = Effect("CoinEffect", 0f);
		FittingFailEffect = Effect("FittingFailEffect", 0f);
		UnlockEffect = Effect("UnlockEffect", 3f);
	}

	public static Texture2D Texture(string name, Color color)
	{
		Texture2D texture = new Texture2D(4, 4) { name = name };
		// SetPixels needs exactly width times height colours: 4 × 4 = 16.
		Color[] pixels = new Color[16];
		System.Array.Fill(pixels, color);
		texture.SetPixels(pixels);
		texture.Apply();
		return texture;
	}

	static Color Dark(Color c, float f)
	{
		// Alpha is always forced to 1. Example: (1, 0.5, 0.2) with f 0.6 gives (0.6, 0.3, 0.12,
		// 1).
		return new Color(c.r * f, c.g * f, c.b * f, 1f);
	}

	public static Material Mat(string name, Color color)
	{
		return new Material { name = name, color = color };
	}

	// A child with a mesh and a renderer holding the given materials.
	public static GameObject MeshObject(string name, Transform parent, Mesh mesh, params Material[] materials)
	{
		GameObject go = SceneKit.Make(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
		go.GetComponent<MeshFilter>().sharedMesh = mesh;
		go.GetComponent<MeshRenderer>().sharedMaterials = materials;
		return go;
	}

	// Eight-sided cylinder (a ring when inner > 0) from y = top - height up to y = top.
	public static Mesh Cylinder(string name, float radius, float inner, float top, float height)
	{
		int sides = 8;
		// The layout is outer top 0–7, outer bottom 8–15, then for a ring inner top 16–23 and
		// inner bottom 24–31: 32 vertices, or 16 when solid.
		Vector3[] v = new Vector3[inner > 0 ? sides * 4 : sides * 2];
		for (int i = 0; i < sides; i++)
		{
			// The steps are 45°. Example: i = 2 gives angle π/2, a vertex at (0, top, radius).
			float a = i * Mathf.PI * 2f / sides;
			float x = Mathf.Cos(a), z = Mathf.Sin(a);
			v[i] = new Vector3(x * radius, top, z * radius);
			v[sides + i] = new Vector3(x * radius, top - height, z * radius);
			if (inner > 0)
			{
				v[sides * 2 + i] = new Vector3(x * inner, top, z * inner);
				v[sides * 3 + i] = new Vector3(x * inner, top - height, z * inner);
			}
		}
		return new Mesh { name = name, vertices = v };
	}

	// A ring (or, first, the round's first ring: one solid mesh with the top material in slot 0).
	static GameObject Block(string name, bool first, float fittingAngle)
	{
		GameObject go = SceneKit.Make(name, null, typeof(Block));
		Block block = go.GetComponent<Block>();
		block.firstBlock = first;
		block.fittingAngle = fittingAngle;
		// The order of the materials sets the slots: the first ring has top in slot 0, the other
		// rings have side in slot 0 and top in slot 1.
		block.OuterBlock = first ? MeshObject("OuterBlock", go.transform, planetMesh, topMaterial, sideMaterial)
			: MeshObject("OuterBlock", go.transform, ringMesh, sideMaterial, topMaterial);
		// The first ring reuses its outer mesh, so InnerBlock is never null.
		block.InnerBlock = first ? block.OuterBlock : MeshObject("InnerBlock", go.transform, innerMesh, innerMaterial);
		block.SizeGuide = SceneKit.Make("SizeGuide", go.transform);
		// 0.8 matches the ring's inner radius.
		block.SizeGuide.transform.localScale = new Vector3(0.8f, 1f, 0.8f);
		// The first ring never receives another, so it has no fit guide or fitting line.
		if (!first)
		{
			block.FitGuide = MeshObject("FitGuide", go.transform, guideMesh, fitGuideMaterial);
			block.fittingLine = MeshObject("FittingLine", go.transform, lineMesh, lineMaterial).AddComponent<FittingLine>();
		}
		// A creature stands on the middle of the first ring, on the rim of the others.
		block.DefaultCreatureLocation = first ? Vector3.zero : new Vector3(0f, 0f, -0.9f);
		return SceneKit.Prefab(go);
	}

	static BlockSetData BlockSet(string name, GameObject initial, params GameObject[] rings)
	{
		BlockSetData set = ScriptableObject.CreateInstance<BlockSetData>();
		set.name = name;
		set.initialBlockPrefab = initial;
		set.blockSetPrefabs = new GameObject[BlockSetLength];
		for (int i = 0; i < BlockSetLength; i++)
		{
			// Rings must not be empty, since i % 0 throws. With two rings, the even entries take
			// rings[0].
			set.blockSetPrefabs[i] = rings[i % rings.Length];
		}
		return set;
	}

	static ThemeData Theme(string name, PurchaseType purchaseType, int price, Color upper, Color bottom)
	{
		ThemeData theme = ScriptableObject.CreateInstance<ThemeData>();
		theme.name = name;
		theme.purchaseType = purchaseType;
		theme.price = price;
		// Every non-Default theme's idle creature carries the lock icon; the sad creature never
		// does.
		bool lockable = purchaseType != PurchaseType.Default;
		Set(theme, "creaturePrefab", Creature(name, name, upper, lockable, "Idle"));
		// The sad creature's colour is the theme colour moved 60% toward a blue grey.
		Set(theme, "creatureSadPrefab", Creature(name + "Sad", name, Color.Lerp(upper, new Color(0.3f, 0.35f, 0.6f), 0.6f), false, "Sad"));
		// The night skin swaps the day colours and darkens them: its upper is bottom × 0.6 and its
		// bottom is upper × 0.5.
		Set(theme, "blockSkinDatas", new BlockSkinData[] { Skin(name + "Day", upper, bottom), Skin(name + "Night", Dark(bottom, 0.6f), Dark(upper, 0.5f)) });
		Set(theme, "lockedSkinData", lockedSkin);
		return theme;
	}

	static void Set(object target, string field, object value)
	{
		// An unknown field name makes GetField return null, and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	// A skin: a background gradient with one column per item, and per item the top, outer and inner looks.
	static BlockSkinData Skin(string id, Color upper, Color bottom)
	{
		BlockSkinData skin = ScriptableObject.CreateInstance<BlockSkinData>();
		skin.name = skin.id = id;
		Texture2D gradient = new Texture2D(SkinItems, 4) { name = id + "Gradient" };
		for (int x = 0; x < SkinItems; x++)
		{
			for (int y = 0; y < 4; y++)
			{
				// Rows go from bottom to upper in thirds (y/3 = 0, 0.33, 0.67, 1). Each column is
				// 10% whiter than the last: 0, 10, 20, 30%.
				gradient.SetPixel(x, y, Color.Lerp(Color.Lerp(bottom, upper, y / 3f), Color.white, x * 0.1f));
			}
		}
		gradient.Apply();
		skin.bgColorTexture = gradient;
		skin.bgOverlayTexture = Texture(id + "Overlay", new Color(1f, 1f, 1f, 0.3f));
		skin.coverTexture = Texture(id + "Cover", new Color(1f, 1f, 1f, 0.2f));
		skin.particleColor1 = upper;
		skin.particleColor2 = bottom;
		skin.blockSkinItemDatas = new BlockSkinItemData[SkinItems];
		for (int i = 0; i < SkinItems; i++)
		{
			// Item i sits at i/4 of the way from upper to bottom (0, 0.25, 0.5, 0.75), so bottom
			// itself is never reached.
			Color c = Color.Lerp(upper, bottom, i / (float)SkinItems);
			BlockSkinItemData item = ScriptableObject.CreateInstance<BlockSkinItemData>();
			item.name = id + i;
			item.top = new BlockSkinMaterial { multiplyTexture = Texture(item.name + "Top", c), matcapTexture = matcap };
			// The outer look is 80% of the item colour and the inner look is 60%.
			item.outer = new BlockSkinMaterial { multiplyTexture = Texture(item.name + "Outer", Dark(c, 0.8f)), matcapTexture = matcap };
			item.inner = new BlockSkinMaterial { multiplyTexture = Texture(item.name + "Inner", Dark(c, 0.6f)), matcapTexture = matcap };
			skin.blockSkinItemDatas[i] = item;
		}
		return skin;
	}

	// A creature: moods are Animator states; a theme that can be locked carries a LockIcon.
	static GameObject Creature(string name, string creatureName, Color color, bool lockIcon, string state)
	{
		GameObject go = SceneKit.Make(name, null, typeof(Creature), typeof(Animator));
		go.GetComponent<Creature>().creatureName = creatureName;
		// The mood is the starting state name: "Idle" or "Sad".
		go.GetComponent<Animator>().CurrentState = state;
		MeshObject("Body", go.transform, creatureMesh, Mat(name + "Body", color));
		if (lockIcon)
		{
			MeshObject("LockIcon", go.transform, iconMesh, lockMaterial);
		}
		return SceneKit.Prefab(go);
	}

	// A particle effect; the one-off effects destroy themselves.
	static GameObject Effect(string name, float lifetime)
	{
		GameObject go = SceneKit.Make(name, null, typeof(ParticleSystem), typeof(MeshRenderer), typeof(ParticleEffector));
		go.GetComponent<MeshRenderer>().sharedMaterial = Mat(name, Color.white);
		// A lifetime of 0 or below leaves the effect in place until something else removes it.
		if (lifetime > 0)
		{
			go.AddComponent<AutoDestroyer>().time = lifetime;
		}
		return SceneKit.Prefab(go);
	}
}
