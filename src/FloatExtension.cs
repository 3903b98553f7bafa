public static class FloatExtension
{
	/// <summary>
	/// Rounds to the nearest int, e.g. 590.77 gives 591.
	/// </summary>
	public static int ToInt(this float value)
	{
		return (int)System.Math.Round(value);
	}

	public static bool ToBool(this float value)
	{
		return value != 0;
	}
}
