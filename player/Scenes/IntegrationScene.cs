using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The service test panel "Integration": the data, the services and a canvas holding the Integration
// script with one button per Button field and one input field per InputField field, named after the fields.
public static class IntegrationScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("Integration", Build);
	}

	static void Build()
	{
		Prefabs.Build();
		// IAPManager reads the configuration through GameController.Instance; GameController reads
		// the (empty) block holder every frame.
		SceneKit.Add<GameController>("GameController", null);
		DataAssets.AddDataManager();
		SceneKit.Add<BlockHolder>("BlockHolder", null);
		FitWorld.BuildServices();
		SceneKit.Add<MobileNativeBehaviour>(typeof(MobileNative).Name, null);

		Transform canvas = SceneKit.MakeUi("Canvas", null, true).transform;
		Integration integration = SceneKit.Panel<Integration>("Integration", canvas);
		foreach (FieldInfo f in typeof(Integration).GetFields())
		{
			if (f.FieldType == typeof(Button))
			{
				f.SetValue(integration, SceneKit.Button(f.Name, integration.transform));
			}
			else if (f.FieldType == typeof(InputField))
			{
				f.SetValue(integration, SceneKit.MakeUi(f.Name, integration.transform, false, typeof(Image), typeof(InputField)).GetComponent<InputField>());
			}
		}
		SceneKit.LinkSingletons();
	}
}
