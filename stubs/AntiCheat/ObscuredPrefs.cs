// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: PlayerPrefs whose keys and values are stored XOR-ed with an app key and base64-encoded, so no plain value stands in the prefs file.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		static readonly byte[] appKey = Encoding.UTF8.GetBytes("GaldaBex.Fit.ObscuredPrefs");

		static string Encode(string text, string salt)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			Xor(bytes, salt);
			return Convert.ToBase64String(bytes);
		}

		static string Decode(string text, string salt)
		{
			try
			{
				byte[] bytes = Convert.FromBase64String(text);
				Xor(bytes, salt);
				return Encoding.UTF8.GetString(bytes);
			}
			catch (FormatException)
			{
				return null;
			}
		}

		static void Xor(byte[] bytes, string salt)
		{
			int s = salt.Length;
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] ^= (byte)(appKey[i % appKey.Length] + (s > 0 ? salt[i % s] : 0));
			}
		}

		static string StoredKey(string key)
		{
			return Encode(key, "");
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(StoredKey(key));
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string stored = StoredKey(key);
			if (!PlayerPrefs.HasKey(stored))
			{
				return defaultValue;
			}
			return Decode(PlayerPrefs.GetString(stored), key) ?? defaultValue;
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(StoredKey(key), Encode(value ?? "", key));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(StoredKey(key));
		}

		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
		}
	}
}
