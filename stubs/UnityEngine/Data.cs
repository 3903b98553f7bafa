// Stand-in for UnityEngine's PlayerPrefs (one JSON file, prefs.json, under persistentDataPath) and JsonUtility (on Newtonsoft.Json with the engine's field rules).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static JObject data;
		static string loadedFrom;

		static JObject Data
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "prefs.json");
				if (data == null || loadedFrom != path)
				{
					loadedFrom = path;
					data = new JObject();
					if (File.Exists(path))
					{
						try
						{
							using (JsonTextReader reader = new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None })
							{
								data = JObject.Load(reader);
							}
						}
						catch (Exception e)
						{
							Debug.LogError("PlayerPrefs: " + e.Message);
						}
					}
				}
				return data;
			}
		}

		static void Set(string key, JToken value)
		{
			Data[key] = value;
			// Every set writes the file at once; Unity keeps changes in memory until Save or a
			// normal quit.
			Save();
		}

		public static void Save() => File.WriteAllText(loadedFrom ?? Path.Combine(Application.persistentDataPath, "prefs.json"), Data.ToString(Formatting.Indented));

		public static void SetInt(string key, int value) => Set(key, new JValue(value));

		public static void SetFloat(string key, float value) => Set(key, new JValue(value));

		public static void SetString(string key, string value) => Set(key, new JValue(value ?? ""));

		public static int GetInt(string key, int defaultValue = 0)
		{
			JToken t = Data[key];
			return t != null && t.Type == JTokenType.Integer ? (int)t : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			JToken t = Data[key];
			return t != null && (t.Type == JTokenType.Float || t.Type == JTokenType.Integer) ? (float)t : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			JToken t = Data[key];
			return t != null && t.Type == JTokenType.String ? (string)t : defaultValue;
		}

		public static bool HasKey(string key) => Data[key] != null;

		public static void DeleteKey(string key)
		{
			if (Data.Remove(key))
			{
				Save();
			}
		}

		public static void DeleteAll()
		{
			Data.RemoveAll();
			Save();
		}
	}

	public static class JsonUtility
	{
		// Only the fields the engine serializes: public or [SerializeField], not [NonSerialized], of serializable types; no properties.
		sealed class FieldResolver : DefaultContractResolver
		{
			public FieldResolver()
			{
				IgnoreSerializableAttribute = true;
				IgnoreSerializableInterface = true;
			}

			protected override List<MemberInfo> GetSerializableMembers(Type objectType) => new List<MemberInfo>(Cloner.JsonFields(objectType));

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = true;
				p.Writable = true;
				p.Ignored = false;
				return p;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			DateParseHandling = DateParseHandling.None
		};

		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);

		public static T FromJson<T>(string json)
		{
			object o = FromJson(json, typeof(T));
			return o == null ? default(T) : (T)o;
		}

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			// There is no check for Object types here; Unity refuses to create a MonoBehaviour or
			// ScriptableObject this way and throws.
			return JsonConvert.DeserializeObject(json, type, settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (!string.IsNullOrEmpty(json))
			{
				JsonConvert.PopulateObject(json, objectToOverwrite, settings);
			}
		}
	}
}
