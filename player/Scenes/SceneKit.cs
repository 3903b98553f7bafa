using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds scene objects in code the way the engine's editor holds them, and fills inspector links.
public static class SceneKit
{
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		Place(go, parent);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	public static GameObject MakeUi(string name, Transform parent, bool fullScreen, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// The RectTransform goes on before Place, so the parent and the reset apply to it.
		// Full-screen anchors 0 to 1 stretch it over its parent.
		RectTransform rt = go.AddComponent<RectTransform>();
		if (fullScreen)
		{
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.one;
		}
		Place(go, parent);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	public static TMPro.TextMeshProUGUI Text(string name, Transform parent, string text = "")
	{
		TMPro.TextMeshProUGUI label = MakeUi(name, parent, false, typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>();
		label.text = text;
		return label;
	}

	public static Button Button(string name, Transform parent, bool fullScreen = false)
	{
		return MakeUi(name, parent, fullScreen, typeof(Image), typeof(Button)).GetComponent<Button>();
	}

	public static T Panel<T>(string name, Transform parent) where T : Component
	{
		return MakeUi(name, parent, false, typeof(CanvasGroup), typeof(T)).GetComponent<T>();
	}

	public static GameObject Prefab(GameObject template)
	{
		EngineHost.MarkAsPrefab(template);
		return template;
	}

	static void Place(GameObject go, Transform parent)
	{
		if (parent != null)
		{
			// The local values are kept here, but Place always resets position, rotation and scale
			// below anyway.
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}

	// Every live component, depth first in hierarchy order, inactive objects included.
	public static List<Component> LiveComponents()
	{
		List<Component> all = new List<Component>();
		// This copies the root list, so the walk never enumerates the host's own list.
		foreach (GameObject root in new List<GameObject>(EngineHost.RootObjects))
		{
			Collect(root.transform, all);
		}
		return all;
	}

	static void Collect(Transform t, List<Component> all)
	{
		all.AddRange(t.gameObject.GetComponents<Component>());
		for (int i = 0; i < t.childCount; i++)
		{
			Collect(t.GetChild(i), all);
		}
	}

	/// <summary>
	/// Fills each null serialized Component field whose declared type matches exactly one live
	/// component. A field that is already set is kept. A type with two or more live components
	/// leaves the field null.
	/// </summary>
	public static void LinkSingletons()
	{
		List<Component> all = LiveComponents();
		Dictionary<Type, int> counts = new Dictionary<Type, int>();
		Dictionary<Type, Component> single = new Dictionary<Type, Component>();
		foreach (Component c in all)
		{
			// Each component counts under its own type and every base type up to Component. A
			// field typed as a base therefore links when only one subclass instance is live.
			for (Type t = c.GetType(); t != null && typeof(Component).IsAssignableFrom(t); t = t.BaseType)
			{
				counts[t] = counts.TryGetValue(t, out int n) ? n + 1 : 1;
				single[t] = c;
			}
		}
		Assembly engine = typeof(Component).Assembly;
		foreach (Component c in all)
		{
			// Fields are read per class with DeclaredOnly, so private fields of base classes are
			// seen. The walk stops at engine types.
			for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// These are Unity's serialization rules: public or [SerializeField], and not
					// [NonSerialized].
					if (!typeof(Component).IsAssignableFrom(f.FieldType) || f.IsNotSerialized
						|| (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
					{
						continue;
					}
					UnityEngine.Object value = f.GetValue(c) as UnityEngine.Object;
					// The comparison uses Unity's == on Object, so a destroyed reference counts as
					// null and is replaced.
					if (value == null && counts.TryGetValue(f.FieldType, out int n) && n == 1)
					{
						f.SetValue(c, single[f.FieldType]);
					}
				}
			}
		}
	}
}
