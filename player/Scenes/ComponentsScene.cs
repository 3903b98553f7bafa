using System.Collections;
using System.Globalization;
using GaldaBex.Components;
using UnityEngine;

// The component library's example scene "Components": each GaldaBex component on an object that `show scene`
// lists (one with a mesh or a camera). ComponentsExample calls what no script calls (Hider, MonoDispatcher)
// and logs what `show scene` does not print. The only script that loads a scene is the Loader: here a
// ComponentWaker wakes it after 5 s, it loads "Fit", and the UnDestroyer's object is kept through that load.
public static class ComponentsScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("Components", Build);
	}

	static Mesh box;

	static GameObject Thing(string name, Vector3 position)
	{
		GameObject go = Prefabs.MeshObject(name, null, box, Prefabs.Mat(name, Color.white));
		go.transform.position = position;
		return go;
	}

	static void Build()
	{
		box = Prefabs.Cylinder("Box", 0.5f, 0f, 0.5f, 1f);
		Thing("EditorOnly", new Vector3(-4f, 2f, 0f)).AddComponent<EditorOnly>();
		Thing("Guider", new Vector3(-2f, 2f, 0f)).AddComponent<Guider>();
		Thing("AutoDestroyer", new Vector3(0f, 2f, 0f)).AddComponent<AutoDestroyer>().time = 3f;
		Thing("UnDestroyer", new Vector3(2f, 2f, 0f)).AddComponent<UnDestroyer>();
		Floater floater = Thing("Floater", new Vector3(-4f, 0f, 0f)).AddComponent<Floater>();
		floater.autoStart = true;
		floater.isYawing = true;
		Thing("Follower", new Vector3(-2f, 0f, 0f)).AddComponent<Follower>().target = floater.transform;
		TransformRotater rotater = Thing("TransformRotater", new Vector3(0f, 0f, 0f)).AddComponent<TransformRotater>();
		rotater.axis = TransformAxis.Y;
		rotater.ratio = 1f;
		GameObject dispatcher = Thing("MonoDispatcher", new Vector3(2f, 0f, 0f));
		dispatcher.AddComponent<MonoDispatcher>();

		GameObject sheet = Thing("SpriteSheet", new Vector3(-4f, -2f, 0f));
		sheet.GetComponent<Renderer>().sharedMaterial.mainTexture = Prefabs.Texture("Sheet", Color.white);
		SpriteSheet sprites = sheet.AddComponent<SpriteSheet>();
		sprites._uvTieX = 4;
		sprites._uvTieY = 2;
		GameObject random = Thing("RandomTexture", new Vector3(-2f, -2f, 0f));
		random.AddComponent<RandomTexture>().textures = new[]
		{
			Prefabs.Texture("Sand", new Color(0.9f, 0.8f, 0.5f)), Prefabs.Texture("Stone", Color.grey), Prefabs.Texture("Grass", Color.green)
		};
		GameObject bent = Prefabs.MeshObject("MeshBender", null, FitWorld.Plane(), Prefabs.Mat("MeshBender", Color.white));
		bent.transform.position = new Vector3(2f, -2f, 0f);
		bent.AddComponent<MeshBender>().rotate = 90f;

		// The camera takes the adjusters; a plane in front of it is sized to its view.
		GameObject rig = SceneKit.Make("Camera", null, typeof(Camera), typeof(CameraAspectAdjuster), typeof(CameraOffsetAdjuster), typeof(Hider));
		rig.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = rig.GetComponent<Camera>();
		rig.GetComponent<CameraOffsetAdjuster>().targetCamera = camera;
		GameObject backdrop = Prefabs.MeshObject("CameraFOVFitter", rig.transform, FitWorld.Plane(), Prefabs.Mat("Backdrop", Color.white));
		backdrop.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
		CameraFOVFitter fitter = backdrop.AddComponent<CameraFOVFitter>();
		fitter.parentCamera = camera;
		fitter.distance = 20f;

		Loader loader = LoaderScene.Add();
		loader.enabled = false;
		loader.gameObject.AddComponent<ComponentWaker>();

		ComponentsExample example = SceneKit.Add<ComponentsExample>("ComponentsExample", null);
		example.hider = rig.GetComponent<Hider>();
		example.hiddenCamera = camera;
		example.dispatcher = dispatcher.GetComponent<MonoDispatcher>();
		example.randomTexture = random.GetComponent<Renderer>();
		example.spriteSheet = sheet.GetComponent<Renderer>();
		example.bender = bent.GetComponent<MeshBender>();
		example.loader = loader;
	}
}

// The example's own script: at 1 s it hides the camera and sends an event through the MonoDispatcher, at
// 2 s it shows the camera again; every second it logs what the components set that `show scene` omits.
public class ComponentsExample : MonoBehaviour
{
	public Hider hider;
	public Camera hiddenCamera;
	public MonoDispatcher dispatcher;
	public Renderer randomTexture;
	public Renderer spriteSheet;
	public MeshBender bender;
	public Loader loader;

	IEnumerator Start()
	{
		dispatcher.AddEventListener("Ping", e => Debug.Log("[MonoDispatcher] heard " + e.Type));
		// One frame first, so that every component has had its Start and first Update.
		yield return null;
		for (int second = 0; ; second++)
		{
			if (second == 1)
			{
				hider.Hide();
				dispatcher.DispatchEvent(new eDriven.Core.Events.Event("Ping"));
			}
			else if (second == 2)
			{
				hider.Show();
			}
			Debug.Log("[Hider] camera " + (hiddenCamera.enabled ? "on" : "off") + "; [CameraAspectAdjuster] aspect " + hiddenCamera.aspect.ToString("F2", CultureInfo.InvariantCulture)
				+ "; [CameraOffsetAdjuster] eye " + hiddenCamera.worldToCameraMatrix.inverse.MultiplyPoint(Vector3.zero) + "; [ComponentWaker] Loader " + (loader.enabled ? "on" : "off"));
			Debug.Log("[RandomTexture] " + randomTexture.sharedMaterial.mainTexture.name + "; [SpriteSheet] offset " + spriteSheet.sharedMaterial.GetTextureOffset("_MainTex")
				+ "; [MeshBender] " + bender.originMesh.bounds + " bent to " + bender.GetComponent<MeshFilter>().sharedMesh.bounds);
			yield return new WaitForSeconds(1f);
		}
	}
}
