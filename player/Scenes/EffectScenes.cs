using System.Collections.Generic;
using UnityEngine;

// The developer scene "FitEffectTest": a ring above the bigger ring that takes it, and the fit sound.
public static class FitEffectTestScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("FitEffectTest", Build);
	}

	static void Build()
	{
		Prefabs.Build();
		GameObject[] rings = Prefabs.BlockSets[0].blockSetPrefabs;
		FitEffectTest test = SceneKit.Add<FitEffectTest>("FitEffectTest", null);
		// The ring drops to y -3, the top of the ring that takes it.
		test.insertingBlock = Ring(rings[1], "InsertingBlock", Vector3.zero);
		test.takingBlock = Ring(rings[2], "TakingBlock", new Vector3(0f, -3f, 0f));
		test.fitSound = FitWorld.Source("Fit", test.transform, false);
	}

	static Block Ring(GameObject prefab, string name, Vector3 position)
	{
		Block block = Object.Instantiate(prefab).GetComponent<Block>();
		block.name = name;
		block.transform.position = position;
		return block;
	}
}

// The developer scene "FitMelodyTest": the melody's clip and the notes the game plays it at.
public static class FitMelodyTestScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("FitMelodyTest", Build);
	}

	static void Build()
	{
		FitMelodyTest test = SceneKit.Add<FitMelodyTest>("FitMelodyTest", null);
		test.melodyPitches = new List<float>(SoundEffector.MajorScale);
		test.audioSource = FitWorld.Source("FitMelody", test.transform, false);
	}
}

// The developer scene "HeyZapTest": the ads manager and the data it is set up with.
public static class HeyZapTestScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("HeyZapTest", Build);
	}

	static void Build()
	{
		Prefabs.Build();
		DataAssets.AddDataManager();
		SceneKit.Add<ADSManager>("ADSManager", null);
		SceneKit.Add<HeyZapTest>("HeyZapTest", null);
		SceneKit.LinkSingletons();
	}
}

// The developer scene "DateTimeTest": the script alone; it reads the device clock.
public static class DateTimeTestScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("DateTimeTest", () => SceneKit.Add<DateTimeTest>("DateTimeTest", null));
	}
}
