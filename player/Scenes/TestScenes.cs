using UnityEngine;

// The developer test scenes driven by on-screen (OnGUI) buttons, built from the main scene's data and
// prefabs: ThemeTest, CreatureTest and PerformanceTest.
public static class TestScenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("ThemeTest", ThemeTest);
		EngineHost.RegisterScene("CreatureTest", CreatureTest);
		EngineHost.RegisterScene("PerformanceTest", PerformanceTest);
	}

	// The play camera with its background.
	static void PlayCamera()
	{
		FitWorld.BuildCamera(Prefabs.Mat("SceneParticle1", Color.white), Prefabs.Mat("SceneParticle2", Color.white));
	}

	static void ThemeTest()
	{
		Prefabs.Build();
		DataAssets.AddDataManager();
		PlayCamera();
		SceneKit.Add<ThemeTest>("ThemeTest", null);
		SceneKit.LinkSingletons();
	}

	static void CreatureTest()
	{
		Prefabs.Build();
		SceneKit.Add<UnityEngine.Camera>("Main Camera", null).transform.localPosition = new Vector3(0f, 1f, -10f);
		CreatureTest test = SceneKit.Add<CreatureTest>("CreatureTest", null);
		test.creatures = new Creature[Prefabs.Themes.Length];
		for (int i = 0; i < test.creatures.Length; i++)
		{
			test.creatures[i] = Prefabs.Themes[i].CreaturePrefab.GetComponent<Creature>();
		}
		test.swapEffectPrefab = Prefabs.SwapEffect;
	}

	// One planet block (the first block of set 0) carries every creature; the theme's creature is the prefab.
	static void PerformanceTest()
	{
		Prefabs.Build();
		PlayCamera();
		SceneKit.Add<FPSCalculator>("FPSCalculator", null);
		PerformanceTest test = SceneKit.Add<PerformanceTest>("PerformanceTest", null);
		test.block = Object.Instantiate(Prefabs.BlockSets[0].initialBlockPrefab).GetComponent<Block>();
		test.block.name = "Block";
		test.creaturePrefab = Prefabs.Themes[0].CreaturePrefab;
		SceneKit.LinkSingletons();
	}
}
