using System.Globalization;
using UnityEngine;

public static class ColorExtension
{
	/// <summary>
	/// Reads "#rrggbb" (the '#' may be left out) as an opaque colour.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		hex = hex.TrimStart('#');
		float r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
		float g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
		float b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
		return new Color(r, g, b, 1f);
	}
}
