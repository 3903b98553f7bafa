// Stand-in for the Unity engine's player loop, scene loading, message dispatch and UI event system, driven by the console player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		static TextWriter output;
		static string dataPath;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly List<bool> pendingPointer = new List<bool>();
		static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		static readonly List<string> pendingGui = new List<string>();
		static double fixedAccum;
		static GameObject pressed;
		static Vector3 pressedAt;

		internal static int building;
		internal static GameObject constructing;
		internal static long frames;
		internal static double time, unscaledTime;
		internal static bool endOfFramePhase;
		internal static NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();

		public static TextWriter Output
		{
			get { return output ?? Console.Out; }
			set { output = value; }
		}

		public static void Print(string line) => Output.WriteLine(line);

		public static string PersistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					dataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity3d", "Game");
				}
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static float GameTime => (float)(frames / 60.0);

		public static bool QuitRequested { get; internal set; }
		public static string CurrentScene { get; private set; }
		public static event Action AfterUpdate;
		public static event Action EndOfFrame;

		// GUI/GUILayout record into these during the OnGUI pass; a Button whose label is PendingGuiPress returns true and clears it.
		public static List<string> GuiLabels = new List<string>();
		public static List<string> GuiButtons = new List<string>();
		public static string PendingGuiPress;

		// ---- scenes ----

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static bool HasScene(string name) => scenes.ContainsKey(name);

		/// <summary>
		/// Unlike Unity's SceneManager.LoadScene, which finishes loading in the next frame, this
		/// tears down the old scene and builds the new one at once.
		/// </summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in roots.ToArray())
			{
				if (!go.keep)
				{
					DestroyNow(go);
				}
			}
			behaviours.RemoveAll(b => b.destroyed);
			CurrentScene = name;
			building++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				building--;
			}
			foreach (GameObject go in roots.ToArray())
			{
				ActivateTree(go);
			}
		}

		public static IReadOnlyList<GameObject> RootObjects => roots.ToArray();

		public static void MarkAsPrefab(GameObject go)
		{
			bool was = go.activeInHierarchy;
			go.asset = true;
			if (go.tr.parentT != null)
			{
				go.tr.SetParent(null, false);
			}
			roots.Remove(go);
			ActiveChanged(go, was);
		}

		// ---- frame loop ----

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds * 60.0);
			for (int i = 0; i < n && !QuitRequested; i++)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frames++;
			Time.frameCount = (int)frames;
			// Every frame lasts exactly 1/60 s of unscaled time, unlike Unity, which measures real
			// frame time. So Run(1) always advances 60 frames whatever the wall clock does.
			Time.unscaledDeltaTime = 1f / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			time += Time.deltaTime;
			unscaledTime = frames / 60.0;
			Time.time = (float)time;
			Time.unscaledTime = (float)unscaledTime;

			foreach (KeyCode k in pendingKeys)
			{
				Input.keys.Add(k);
			}
			pendingKeys.Clear();
			bool[] pointer = pendingPointer.ToArray();
			pendingPointer.Clear();
			foreach (bool down in pointer)
			{
				if (down)
				{
					Input.down = Input.held = true;
					PointerDown();
				}
				else
				{
					Input.up = true;
					Input.held = false;
					PointerUp();
				}
			}
			foreach (AsyncOperation op in sceneOps.ToArray())
			{
				op.Tick();
			}

			RunStarts();
			float dt = Time.deltaTime;
			fixedAccum += dt;
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Pass("FixedUpdate");
			}
			Time.deltaTime = dt;
			RunStarts();
			Pass("Update");
			Scheduler.Tick(false);
			Raise(AfterUpdate);
			Pass("LateUpdate");

			GuiLabels.Clear();
			GuiButtons.Clear();
			PendingGuiPress = pendingGui.Count > 0 ? pendingGui[0] : null;
			if (pendingGui.Count > 0)
			{
				pendingGui.RemoveAt(0);
			}
			Pass("OnGUI");
			PendingGuiPress = null;

			endOfFramePhase = true;
			Scheduler.Tick(true);
			endOfFramePhase = false;

			for (int i = timedDestroy.Count - 1; i >= 0; i--)
			{
				if (timedDestroy[i].Value <= Time.time)
				{
					pendingDestroy.Add(timedDestroy[i].Key);
					timedDestroy.RemoveAt(i);
				}
			}
			for (int round = 0; round < 10 && pendingDestroy.Count > 0; round++)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					DestroyNow(o);
				}
				behaviours.RemoveAll(b => b.destroyed);
			}
			foreach (AsyncOperation op in sceneOps.ToArray())
			{
				if (op.Ready)
				{
					sceneOps.Remove(op);
					LoadScene(op.scene);
					op.isDone = true;
					op.progress = 1f;
				}
			}
			Raise(EndOfFrame);
			Input.down = Input.up = false;
			Input.keys.Clear();
		}

		static void Raise(Action a)
		{
			if (a == null)
			{
				return;
			}
			foreach (Action d in a.GetInvocationList())
			{
				try
				{
					d();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.enabledCalled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator e)
					{
						mb.StartCoroutine(e);
					}
				}
			}
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.enabledCalled && mb.started && !mb.destroyed)
				{
					Action call = mb.Message(message);
					if (call != null)
					{
						try
						{
							call();
						}
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}
				}
			}
		}

		// ---- messages and life cycle ----

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName))
			{
				methods[type] = byName = new Dictionary<string, MethodInfo>();
			}
			string key = argCount == 0 ? name : name + "/" + argCount;
			MethodInfo found;
			if (byName.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
			}
			byName[key] = found;
			return found;
		}

		internal static object Send(Object target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message, args.Length);
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		internal static Component Create(Type type, GameObject go)
		{
			GameObject saved = constructing;
			constructing = go;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				c.go = go;
				return c;
			}
			finally
			{
				constructing = saved;
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was)
			{
				ActivateTree(go);
			}
			else if (was && !now)
			{
				DeactivateTree(go);
			}
		}

		internal static void ActivateTree(GameObject go)
		{
			if (building > 0 || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.comps.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				if (c is MonoBehaviour mb)
				{
					ActivateComponent(mb);
				}
			}
			foreach (Transform t in go.tr.children.ToArray())
			{
				ActivateTree(t.go);
			}
		}

		internal static void ActivateComponent(MonoBehaviour mb)
		{
			if (building > 0 || mb.destroyed || !mb.go.activeInHierarchy)
			{
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.enabledCalled = true;
				Send(mb, "OnEnable");
			}
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.enabledCalled)
					{
						mb.enabledCalled = false;
						Send(mb, "OnDisable");
					}
					Scheduler.StopAll(mb);
				}
			}
			foreach (Transform t in go.tr.children.ToArray())
			{
				DeactivateTree(t.go);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			if (o is GameObject go)
			{
				DeactivateTree(go);
				DestroyTree(go);
				if (go.tr.parentT != null)
				{
					go.tr.parentT.children.Remove(go.tr);
				}
				else
				{
					roots.Remove(go);
				}
			}
			else if (o is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.enabledCalled)
					{
						mb.enabledCalled = false;
						Send(mb, "OnDisable");
					}
					Scheduler.StopAll(mb);
					if (mb.awoken)
					{
						Send(mb, "OnDestroy");
					}
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					Scheduler.StopAll(mb);
					if (mb.awoken)
					{
						Send(mb, "OnDestroy");
					}
				}
				c.destroyed = true;
			}
			foreach (Transform t in go.tr.children.ToArray())
			{
				DestroyTree(t.go);
			}
			go.destroyed = true;
		}

		// Live scene objects in hierarchy (drawing) order: roots in creation order, then children depth first.
		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots)
			{
				AddTree(r.tr, list);
			}
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform c in t.children)
			{
				AddTree(c, list);
			}
		}

		public static string PathOf(Transform t)
		{
			string path = t.go.name;
			for (Transform p = t.parentT; p != null; p = p.parentT)
			{
				path = p.go.name + "/" + path;
			}
			return path;
		}

		// ---- input ----

		public static void PressKey(KeyCode key) => pendingKeys.Add(key);

		public static void SetMousePosition(Vector3 screenPos) => Input.mousePosition = screenPos;

		public static void MouseDown() => pendingPointer.Add(true);

		public static void MouseUp() => pendingPointer.Add(false);

		public static void PressGui(string label) => pendingGui.Add(label);

		public static void SendFocus(bool focus) => Broadcast("OnApplicationFocus", focus);

		public static void SendPause(bool pause) => Broadcast("OnApplicationPause", pause);

		static void Broadcast(string message, bool value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.enabledCalled && !mb.destroyed)
				{
					Send(mb, message, value);
				}
			}
		}

		public static void SetNetwork(bool online) => network = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		// ---- the click rule ----

		public static bool IsFullScreen(RectTransform rt) => rt.anchorMin.x == 0f && rt.anchorMin.y == 0f && rt.anchorMax.x == 1f && rt.anchorMax.y == 1f;

		// Every enabled CanvasGroup from the object up blocks raycasts (and, if asked, is interactable).
		static bool GroupsAllow(GameObject go, bool needInteractable)
		{
			for (Transform t = go.tr; t != null; t = t.parentT)
			{
				foreach (Component c in t.go.comps)
				{
					if (c is CanvasGroup cg && cg.enabled)
					{
						if (!cg.blocksRaycasts || (needInteractable && !cg.interactable))
						{
							return false;
						}
						if (cg.ignoreParentGroups)
						{
							return true;
						}
					}
				}
			}
			return true;
		}

		static bool IsFullScreenTarget(GameObject go)
		{
			if (!go.activeInHierarchy || !(go.tr is RectTransform rt) || !IsFullScreen(rt))
			{
				return false;
			}
			foreach (Component c in go.comps)
			{
				if (c is Graphic g && g.enabled && g.raycastTarget)
				{
					return GroupsAllow(go, false);
				}
			}
			return false;
		}

		static bool IsUnder(Transform t, Transform ancestor)
		{
			for (; t != null; t = t.parentT)
			{
				if (t == ancestor)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only full-screen raycast graphics count as covers, whatever their position. In Unity,
		/// any graphic over the button's screen area blocks it.
		/// </summary>
		public static bool IsClickable(Button b, out GameObject coveredBy)
		{
			coveredBy = null;
			if (b == null || !b.gameObject.activeInHierarchy || !b.enabled || !b.interactable || !GroupsAllow(b.gameObject, true))
			{
				return false;
			}
			List<GameObject> all = LiveObjects();
			int index = all.IndexOf(b.gameObject);
			for (int i = all.Count - 1; i > index; i--)
			{
				if (IsFullScreenTarget(all[i]) && !IsUnder(all[i].tr, b.transform))
				{
					coveredBy = all[i];
					return false;
				}
			}
			return true;
		}

		static bool Matches(GameObject go, string name)
		{
			string path = PathOf(go.tr);
			return go.name == name || path == name || path.EndsWith("/" + name);
		}

		public static bool ClickButton(string nameOrPathSuffix)
		{
			Button clickable = null, active = null, any = null;
			GameObject cover = null;
			foreach (GameObject go in LiveObjects())
			{
				Button b = go.GetComponent<Button>();
				if (b == null || !Matches(go, nameOrPathSuffix))
				{
					continue;
				}
				GameObject c;
				if (IsClickable(b, out c))
				{
					clickable = b;
					break;
				}
				if (go.activeInHierarchy && active == null)
				{
					active = b;
					cover = c;
				}
				any = any ?? b;
			}
			if (clickable != null)
			{
				Click(clickable.gameObject);
				return true;
			}
			if (active == null && any == null)
			{
				Print("[input] no button " + nameOrPathSuffix);
			}
			else if (cover != null)
			{
				Print("[input] " + nameOrPathSuffix + " covered by " + PathOf(cover.transform));
				Click(cover);
			}
			else
			{
				Print("[input] " + nameOrPathSuffix + " is not clickable");
			}
			return false;
		}

		static PointerEventData PointerData()
		{
			Vector3 m = Input.mousePosition;
			return new PointerEventData { position = new Vector2(m.x, m.y) };
		}

		// The object that handles pointer events for a hit: the nearest one up the hierarchy with an EventTrigger or a Button.
		static GameObject Handler(GameObject hit)
		{
			for (Transform t = hit == null ? null : hit.tr; t != null; t = t.parentT)
			{
				foreach (Component c in t.go.comps)
				{
					if ((c is EventTrigger || c is Button) && ((Behaviour)c).enabled)
					{
						return t.go;
					}
				}
			}
			return hit;
		}

		static void Trigger(GameObject handler, EventTriggerType type, BaseEventData data)
		{
			if (handler == null)
			{
				return;
			}
			foreach (EventTrigger et in handler.GetComponents<EventTrigger>())
			{
				if (!et.enabled || et.triggers == null)
				{
					continue;
				}
				foreach (EventTrigger.Entry e in et.triggers.ToArray())
				{
					if (e.eventID == type && e.callback != null)
					{
						try
						{
							e.callback.Invoke(data);
						}
						catch (Exception ex)
						{
							Debug.LogException(ex);
						}
					}
				}
			}
		}

		static void ButtonClick(GameObject handler)
		{
			Button b = handler == null ? null : handler.GetComponent<Button>();
			if (b != null && b.enabled && b.interactable && GroupsAllow(handler, true))
			{
				try
				{
					b.onClick.Invoke();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
		}

		static void Click(GameObject hit)
		{
			GameObject h = Handler(hit);
			PointerEventData data = PointerData();
			Trigger(h, EventTriggerType.PointerDown, data);
			Trigger(h, EventTriggerType.PointerUp, data);
			Trigger(h, EventTriggerType.PointerClick, data);
			ButtonClick(h);
		}

		/// <summary>
		/// The pointer position is ignored and only full-screen raycast graphics can be hit.
		/// Unity's GraphicRaycaster hits any graphic whose rectangle contains the pointer.
		/// </summary>
		static GameObject TopTarget()
		{
			List<GameObject> all = LiveObjects();
			for (int i = all.Count - 1; i >= 0; i--)
			{
				if (IsFullScreenTarget(all[i]))
				{
					return all[i];
				}
			}
			return null;
		}

		static void PointerDown()
		{
			GameObject hit = TopTarget();
			Print("[input] tap on " + (hit == null ? "nothing" : PathOf(hit.transform)));
			pressed = Handler(hit);
			pressedAt = Input.mousePosition;
			Trigger(pressed, EventTriggerType.PointerDown, PointerData());
		}

		static void PointerUp()
		{
			GameObject h = Handler(TopTarget());
			PointerEventData data = PointerData();
			if (pressed != null && !pressed.destroyed)
			{
				Trigger(pressed, EventTriggerType.PointerUp, data);
				Vector3 d = Input.mousePosition - pressedAt;
				if (h == pressed && d.x * d.x + d.y * d.y <= 100f)
				{
					Trigger(h, EventTriggerType.PointerClick, data);
					ButtonClick(h);
				}
			}
			pressed = null;
		}
	}
}
