// Stand-in for Anti-Cheat Toolkit's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int kept XOR-ed with a random per-instance key, serialized through its two fields.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		static readonly System.Random keys = new System.Random();

		[SerializeField]
		private int currentCryptoKey;
		[SerializeField]
		private int hiddenValue;

		ObscuredInt(int value)
		{
			lock (keys)
			{
				currentCryptoKey = keys.Next(int.MinValue, int.MaxValue);
			}
			hiddenValue = value ^ currentCryptoKey;
		}

		int Value
		{
			get { return hiddenValue ^ currentCryptoKey; }
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.Value;
		}

		public static ObscuredInt operator ++(ObscuredInt value)
		{
			return new ObscuredInt(value.Value + 1);
		}

		public static ObscuredInt operator --(ObscuredInt value)
		{
			return new ObscuredInt(value.Value - 1);
		}

		public static bool operator ==(ObscuredInt a, ObscuredInt b)
		{
			return a.Value == b.Value;
		}

		public static bool operator !=(ObscuredInt a, ObscuredInt b)
		{
			return a.Value != b.Value;
		}

		public bool Equals(ObscuredInt other)
		{
			return Value == other.Value;
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt other && Value == other.Value;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
