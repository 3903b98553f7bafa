using UnityEngine;

// The main scene "Fit": the world (managers, data, prefabs, 3D objects, commands), then the UI canvas, then the links.
public static class FitScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("Fit", Build);
	}

	static void Build()
	{
		FitWorld.Build();
		FitUi.Build();
		FitWorld.LinkAfterUi();
		SceneKit.LinkSingletons();
	}
}
