using UnityEngine;

// The loader scene: the splash Loader with its camera and blank splash textures; it loads "Fit".
public static class LoaderScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("Loader", () => Add());
	}

	public static Loader Add()
	{
		Loader loader = SceneKit.Add<Loader>("Loader", null);
		loader.loaderCamera = SceneKit.Add<Camera>("LoaderCamera", loader.transform);
		loader.splashTexture = new Texture2D(4, 4);
		loader.splashBG = new Texture2D(4, 4);
		loader.whiteTexture = new Texture2D(4, 4);
		loader.blackTexture = new Texture2D(4, 4);
		return loader;
	}
}
