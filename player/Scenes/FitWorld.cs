using System;
using System.Collections.Generic;
using GaldaBex.Components;
using GaldaBex.MVC;
using GaldaBex.PostEffects;
using PelviNia.AndroidNativeAudio;
using UnityEngine;

// The non-UI half of the main scene "Fit": managers with their data, the round's holders, sound, camera,
// background, particles, input receivers and one object per Command, as the editor would hold them.
// Links to scene-wide single objects are left to SceneKit.LinkSingletons; the rest are set here.
public static class FitWorld
{
	// Every name the scripts pass to SoundEffector.PlaySound.
	static readonly string[] SoundNames =
	{
		"Beep", "Cheers", "Click", "Coin", "Coins", "Count", "Disappoint", "Fail", "FailSmall", "Fanfare", "Fit",
		"FitGuide", "ShowResult", "Start", "Swipe", "Unlock"
	};

	// Camera pose in play (SnapFitCamera returns here in MoveToDefault): at the rings' depth it sees y -6.2 to 2.8,
	// the falling ring at its home y 0 over the ring below at -4 and the rings queued under it.
	static readonly Vector3 CameraPosition = new Vector3(0f, 1f, -30f);
	static readonly Vector3 CameraAngles = new Vector3(5f, 0f, 0f);
	const float CameraFieldOfView = 17f;

	static SwipeController swipeController;
	static TapReceiver tapReceiver;

	public static void Build()
	{
		Prefabs.Build();

		SceneKit.Add<GameController>("GameController", null);
		DataAssets.AddDataManager();
		BuildServices();
		SceneKit.Add<AnalyticsManager>("AnalyticsManager", null);
		SceneKit.Add<QualityManager>("QualityManager", null);
		// The native alert plugin messages the object named after MobileNative.
		SceneKit.Add<MobileNativeBehaviour>(typeof(MobileNative).Name, null);

		BlockHolder blockHolder = SceneKit.Add<BlockHolder>("BlockHolder", null);
		blockHolder.defaultBlockHolder = SceneKit.Add<DefaultBlockHolder>("DefaultBlockHolder", blockHolder.transform);
		SceneKit.Add<CreatureManager>("CreatureManager", null);
		SceneKit.Add<CreatureHolder>("CreatureHolder", null);

		BuildSound();
		Material particle1 = Prefabs.Mat("SceneParticle1", Color.white);
		Material particle2 = Prefabs.Mat("SceneParticle2", Color.white);
		BuildParticles(particle1, particle2);
		SceneKit.Add<FPSCalculator>("FPSCalculator", null);
		BuildCamera(particle1, particle2);

		SceneKit.Add<DynamicScript>("DynamicScript", null);
		SceneKit.Add<CrossPromotionSDKEvents>("CrossPromotionSDKEvents", null);
		SceneKit.Add<ANAMusicBackgroundPause>("ANAMusicBackgroundPause", null);
		swipeController = SceneKit.Add<SwipeController>("SwipeController", null);
		tapReceiver = SceneKit.Add<TapReceiver>("TapReceiver", null);

		BuildCommands();
	}

	// The sign-in, store, ads, share and notification managers (also the Integration scene's).
	public static void BuildServices()
	{
		SceneKit.Add<SocialManager>("SocialManager", null);
		IAPManager iapManager = SceneKit.Add<IAPManager>("IAPManager", null);
		iapManager.validationManager = SceneKit.Add<eldetec.ValidationManager>("ValidationManager", iapManager.transform);
		SceneKit.Add<ADSManager>("ADSManager", null);
		SceneKit.Add<ShareManager>("ShareManager", null).promotionShot = Prefabs.Texture("PromotionShot", Color.white);
		SceneKit.Add<NotificationManager>("NotificationManager", null);
	}

	// After FitUi.Build: the receivers listen on the UI's full-screen swipe and tap areas.
	public static void LinkAfterUi()
	{
		swipeController.eventTrigger = FitUi.SwipeArea;
		tapReceiver.eventTrigger = FitUi.TapArea;
	}

	// A silent source holding a clip of that name (the player prints the name when it plays).
	public static AudioSource Source(string clipName, Transform parent, bool loop)
	{
		AudioSource source = SceneKit.Add<AudioSource>(clipName, parent);
		source.clip = new AudioClip { name = clipName, length = loop ? 0f : 1f };
		source.loop = loop;
		source.playOnAwake = false;
		return source;
	}

	static void BuildSound()
	{
		SoundEffector soundEffector = SceneKit.Add<SoundEffector>("SoundEffector", null);
		List<AudioSource> sounds = new List<AudioSource>();
		foreach (string name in SoundNames)
		{
			sounds.Add(Source(name, soundEffector.transform, false));
		}
		soundEffector.sounds = sounds.ToArray();
		soundEffector.melody = Source("FitMelody", soundEffector.transform, false);
		soundEffector.completeMelody = Source("CompleteMelody", soundEffector.transform, false);

		BGMPlayer bgmPlayer = SceneKit.Add<BGMPlayer>("BGMPlayer", null);
		bgmPlayer.audioSource = Source("BGM", bgmPlayer.transform, true);
		// The choir runs silently along with the music; the combo raises its volume.
		bgmPlayer.choirSource = Source("Choir", bgmPlayer.transform, true);
		bgmPlayer.choirSource.playOnAwake = true;
	}

	static void BuildParticles(Material particle1, Material particle2)
	{
		SceneParticleGenerator generator = SceneKit.Add<SceneParticleGenerator>("SceneParticleGenerator", null);
		generator.ParticleScroller = SceneKit.Make("ParticleScroller", generator.transform).transform;
		SceneKit.Make("SceneParticle1", generator.ParticleScroller, typeof(ParticleSystem), typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = particle1;
		SceneKit.Make("SceneParticle2", generator.ParticleScroller, typeof(ParticleSystem), typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = particle2;
		GameObject blower = SceneKit.Make("Blower", generator.transform, typeof(ParticleSystem), typeof(MeshRenderer), typeof(ParticleEffector));
		blower.transform.localPosition = new Vector3(0f, -6f, 0f);
		blower.GetComponent<MeshRenderer>().sharedMaterial = Prefabs.Mat("Blower", Color.white);
		generator.blower = blower.GetComponent<ParticleEffector>();
	}

	// The play camera with its fader, cover and background quads (also the test scenes' camera).
	public static void BuildCamera(Material particle1, Material particle2)
	{
		GameObject go = SceneKit.Make("SnapFitCamera", null, typeof(Camera), typeof(CameraFader), typeof(SnapFitCamera));
		go.transform.localPosition = CameraPosition;
		go.transform.localEulerAngles = CameraAngles;
		SnapFitCamera snapFitCamera = go.GetComponent<SnapFitCamera>();
		snapFitCamera.cameraComponent = go.GetComponent<Camera>();
		snapFitCamera.cameraComponent.fieldOfView = CameraFieldOfView;
		snapFitCamera.cameraFader = go.GetComponent<CameraFader>();
		snapFitCamera.sceneParticleMaterial1 = particle1;
		snapFitCamera.sceneParticleMaterial2 = particle2;

		Material fader = Prefabs.Mat("Fader", Color.white);
		fader.SetFloat("_Alpha", 0f);
		snapFitCamera.fader = Quad("Fader", go.transform, 1f, fader);
		Material cover = Prefabs.Mat("Cover", Color.white);
		cover.mainTexture = Prefabs.Texture("Cover", new Color(1f, 1f, 1f, 0.2f));
		snapFitCamera.cover = Quad("Cover", go.transform, 2f, cover);

		Material background = Prefabs.Mat("BackGround", Color.white);
		background.SetColor("_UpperColor", new Color(0.55f, 0.8f, 1f));
		background.SetColor("_BottomColor", new Color(1f, 0.75f, 0.8f));
		background.SetFloat("_OverlayAlpha", 1f);
		snapFitCamera.backGround = Quad("BackGround", go.transform, 100f, background);
		snapFitCamera.backGround.gameObject.AddComponent<BackGround>().colorTexture = Prefabs.Texture("BackGroundColor", Color.white);
	}

	// A 10 x 10 plane facing the camera at the given depth, sized to fill the view as SnapFitCamera.Resize does.
	static Transform Quad(string name, Transform camera, float depth, Material material)
	{
		GameObject go = Prefabs.MeshObject(name, camera, Plane(), material);
		go.transform.localPosition = new Vector3(0f, 0f, depth);
		go.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
		float height = Mathf.Tan(CameraFieldOfView * Mathf.Deg2Rad * 0.5f) * depth * 2f;
		go.transform.localScale = new Vector3(height * Screen.width / Screen.height / 10f, 1f, height / 10f);
		return go.transform;
	}

	static Mesh plane;

	public static Mesh Plane()
	{
		if (plane == null)
		{
			plane = new Mesh { name = "Plane", vertices = new[] { new Vector3(-5f, 0f, -5f), new Vector3(5f, 0f, -5f), new Vector3(-5f, 0f, 5f), new Vector3(5f, 0f, 5f) } };
		}
		return plane;
	}

	// One object per Command, named after its class: CommandManager registers it under that name.
	static void BuildCommands()
	{
		Transform root = SceneKit.Make("Commands", null).transform;
		List<Type> types = new List<Type>();
		foreach (Type t in typeof(Command).Assembly.GetTypes())
		{
			if (t.IsSubclassOf(typeof(Command)) && !t.IsAbstract)
			{
				types.Add(t);
			}
		}
		types.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
		foreach (Type t in types)
		{
			Component command = SceneKit.Make(t.Name, root, t).GetComponent(t);
			if (command is OnInsertSucceed succeed)
			{
				succeed.fittingEffectPrefab = Prefabs.FittingEffect;
				succeed.swapEffectPrefab = Prefabs.SwapEffect;
				succeed.coinEffectPrefab = Prefabs.CoinEffect;
			}
			else if (command is OnChallengeSucceed challenge)
			{
				challenge.fittingEffectPrefab = Prefabs.FittingEffect;
				challenge.swapEffectPrefab = Prefabs.SwapEffect;
				challenge.coinEffectPrefab = Prefabs.CoinEffect;
			}
			else if (command is OnInsertFailed failed)
			{
				failed.fittingFailEffectPrefab = Prefabs.FittingFailEffect;
			}
			else if (command is OnThemePurchased purchased)
			{
				purchased.unlockEffect = Prefabs.UnlockEffect;
			}
		}
	}
}
