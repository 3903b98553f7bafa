// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal string objName = "";
		[NonSerialized] internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() => objName;

		internal virtual void SetName(string value) => objName = value;

		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return destroyed;
			}
			return other is Object o && this == o;
		}

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original);
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				EngineHost.pendingDestroy.Add(obj);
			}
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				EngineHost.timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keep = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					return go;
				}
				foreach (Component c in go.comps)
				{
					if (type.IsInstanceOfType(c))
					{
						return c;
					}
				}
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.LiveObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.comps)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool active = true;
		[NonSerialized] internal bool keep;
		[NonSerialized] internal bool asset;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool register)
		{
			objName = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			if (register)
			{
				EngineHost.roots.Add(this);
			}
		}

		public GameObject gameObject => this;

		public Transform transform => tr;

		public bool activeSelf => active;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentT)
				{
					if (!t.go.active || t.go.asset)
					{
						return false;
					}
				}
				return !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			EngineHost.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
				{
					if (need != null && GetComponent(need) == null)
					{
						AddComponent(need);
					}
				}
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(tr is RectTransform))
				{
					tr.ReplaceWith(new RectTransform());
				}
				return tr;
			}
			Component c = EngineHost.Create(type, this);
			comps.Add(c);
			if (c is MonoBehaviour mb)
			{
				EngineHost.behaviours.Add(mb);
				EngineHost.ActivateComponent(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in comps)
			{
				if (c is T t)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(tr, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in t.go.comps)
			{
				if (c is T x)
				{
					list.Add(x);
				}
			}
			foreach (Transform child in t.children)
			{
				Collect(child, includeInactive, list);
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public Component() => go = EngineHost.constructing;

		internal override string GetName() => go != null ? go.name : objName;

		internal override void SetName(string value)
		{
			if (go != null)
			{
				go.name = value;
			}
		}

		public GameObject gameObject => go;

		public Transform transform => go.tr;

		public T GetComponent<T>() => go.GetComponent<T>();

		public Component GetComponent(Type type) => go.GetComponent(type);

		public T[] GetComponents<T>() => go.GetComponents<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool enabledSelf = true;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf != value)
				{
					enabledSelf = value;
					EnabledChanged();
				}
			}
		}

		public bool isActiveAndEnabled => enabledSelf && go.activeInHierarchy;

		internal virtual void EnabledChanged()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, enabledCalled, started;
		[NonSerialized] Dictionary<string, Action> messages;

		// A frame message (Update...) as a delegate made once per behaviour: a reflection call each frame is
		// slow, above all in the tests' collectible load contexts.
		internal Action Message(string name)
		{
			if (messages == null)
			{
				messages = new Dictionary<string, Action>();
			}
			Action call;
			if (!messages.TryGetValue(name, out call))
			{
				MethodInfo m = EngineHost.FindMethod(GetType(), name, 0);
				if (m != null)
				{
					call = m.ReturnType == typeof(void) ? (Action)Delegate.CreateDelegate(typeof(Action), this, m)
						: () => m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
				}
				messages[name] = call;
			}
			return call;
		}

		internal override void EnabledChanged()
		{
			if (enabled && !enabledCalled && awoken && EngineHost.building == 0 && go.activeInHierarchy)
			{
				enabledCalled = true;
				EngineHost.Send(this, "OnEnable");
			}
			else if (!enabled && enabledCalled)
			{
				enabledCalled = false;
				EngineHost.Send(this, "OnDisable");
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine);

		public void StopCoroutine(Coroutine routine) => Scheduler.Stop(this, routine, null);

		public void StopCoroutine(IEnumerator routine) => Scheduler.Stop(this, null, routine);

		public void StopAllCoroutines() => Scheduler.Stop(this, null, null);

		public void Invoke(string methodName, float time) => Scheduler.AddInvoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Scheduler.AddInvoke(this, methodName, time, repeatRate);

		public void CancelInvoke() => Scheduler.CancelInvoke(this, null);

		public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);

		public bool IsInvoking(string methodName) => Scheduler.IsInvoking(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			EngineHost.Send(so, "Awake");
			EngineHost.Send(so, "OnEnable");
			return so;
		}
	}
}
