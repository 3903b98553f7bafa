// Stand-in for UnityEngine's serialization rules as used by Object.Instantiate (deep clone) and JsonUtility (field selection).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> cloneFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> jsonFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> plain = new Dictionary<Type, bool>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The engine's rule for a script's field: public or [SerializeField], not [NonSerialized], of a serializable type.
		internal static bool UnitySerialized(FieldInfo f, bool allowObjects)
		{
			return !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
				&& SerializableType(f.FieldType, allowObjects);
		}

		static bool SerializableType(Type t, bool allowObjects)
		{
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Element(t.GetElementType(), allowObjects);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Element(t.GetGenericArguments()[0], allowObjects);
			}
			return Element(t, allowObjects);
		}

		static bool Element(Type t, bool allowObjects)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
			{
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return allowObjects;
			}
			if (t.IsArray || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System"))
			{
				return false;
			}
			return (t.IsValueType && t.Assembly == stubs) || (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		static FieldInfo[] Fields(Type type, Dictionary<Type, FieldInfo[]> cache, Func<FieldInfo, bool> keep)
		{
			FieldInfo[] result;
			if (cache.TryGetValue(type, out result))
			{
				return result;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			HashSet<string> names = new HashSet<string>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (keep(f) && names.Add(f.Name))
					{
						list.Add(f);
					}
				}
			}
			result = list.ToArray();
			cache[type] = result;
			return result;
		}

		// Fields a clone copies: every field of the engine's own types but [NonSerialized] ones; a script's serialized fields.
		internal static FieldInfo[] CloneFields(Type type) => Fields(type, cloneFields, f => f.DeclaringType.Assembly == stubs ? !f.IsNotSerialized && !f.IsLiteral : UnitySerialized(f, true));

		internal static FieldInfo[] JsonFields(Type type) => Fields(type, jsonFields, f => UnitySerialized(f, false));

		static bool Plain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum)
			{
				return true;
			}
			if (!t.IsValueType)
			{
				return false;
			}
			bool p;
			if (!plain.TryGetValue(t, out p))
			{
				plain[t] = true;
				p = true;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					p &= Plain(f.FieldType);
				}
				plain[t] = p;
			}
			return p;
		}

		internal static Object Instantiate(Object original)
		{
			if ((object)original == null || original.destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject go)
			{
				return CloneGameObject(go);
			}
			if (original is Component c)
			{
				GameObject g = CloneGameObject(c.gameObject);
				return g.comps[c.gameObject.comps.IndexOf(c)];
			}
			Object copy = original.ShallowCopy();
			copy.destroyed = false;
			copy.objName = original.objName + "(Clone)";
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			map[original] = copy;
			CopyFields(original, copy, map, 0);
			if (copy is ScriptableObject)
			{
				EngineHost.Send(copy, "Awake");
				EngineHost.Send(copy, "OnEnable");
			}
			return copy;
		}

		static GameObject CloneGameObject(GameObject src)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CloneNode(src, null, map, pairs);
			root.objName = src.objName + "(Clone)";
			if (src.asset)
			{
				root.active = true;
			}
			for (int i = 0; i < pairs.Count; i += 2)
			{
				CopyFields(pairs[i], pairs[i + 1], map, 0);
			}
			EngineHost.roots.Add(root);
			EngineHost.ActivateTree(root);
			return root;
		}

		static GameObject CloneNode(GameObject src, GameObject parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.objName, false);
			g.active = src.active;
			if (src.tr is RectTransform)
			{
				g.tr.ReplaceWith(new RectTransform());
			}
			g.tr.CopyFrom(src.tr);
			map[src] = g;
			map[src.tr] = g.tr;
			if (parent != null)
			{
				g.tr.parentT = parent.tr;
				parent.tr.children.Add(g.tr);
			}
			foreach (Component c in src.comps)
			{
				if (c is Transform)
				{
					continue;
				}
				Component n = EngineHost.Create(c.GetType(), g);
				g.comps.Add(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
				if (n is MonoBehaviour mb)
				{
					EngineHost.behaviours.Add(mb);
				}
			}
			foreach (Transform child in src.tr.children)
			{
				CloneNode(child.go, g, map, pairs);
			}
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in CloneFields(src.GetType()))
			{
				if (!ReferenceEquals(src, dst) || !Plain(f.FieldType))
				{
					f.SetValue(dst, Copy(f.GetValue(src), map, depth));
				}
			}
		}

		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
			{
				return null;
			}
			if (v is Object o)
			{
				object c;
				return map.TryGetValue(o, out c) ? c : o;
			}
			Type t = v.GetType();
			// Past depth ten the value is shared, not copied; Unity instead stops serializing at
			// that depth and warns.
			if (Plain(t) || v is string || v is Delegate || v is Type || depth > 10)
			{
				return v;
			}
			if (v is Array a)
			{
				if (a.Rank != 1 || Plain(t.GetElementType()))
				{
					return a.Clone();
				}
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				}
				return n;
			}
			if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
			{
				if (v is IList list)
				{
					IList n = (IList)Activator.CreateInstance(t);
					foreach (object x in list)
					{
						n.Add(Copy(x, map, depth + 1));
					}
					return n;
				}
				try
				{
					return Activator.CreateInstance(t, v);
				}
				catch (Exception)
				{
					return v;
				}
			}
			if (t.IsValueType)
			{
				CopyFields(v, v, map, depth + 1);
				return v;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System"))
			{
				object n;
				try
				{
					n = Activator.CreateInstance(t, true);
				}
				catch (Exception)
				{
					n = RuntimeHelpers.GetUninitializedObject(t);
				}
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}
	}
}
