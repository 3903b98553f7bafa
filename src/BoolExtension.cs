public static class BoolExtension
{
	/// <summary>
	/// +1 for true and -1 for false, to turn a flag into a direction.
	/// </summary>
	public static int ToOdd(this bool value)
	{
		return value ? 1 : -1;
	}

	/// <summary>
	/// 1 for true and 0 for false, for shader flags.
	/// </summary>
	public static float ToFloat(this bool value)
	{
		return value ? 1f : 0f;
	}
}
