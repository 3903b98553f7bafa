public static class StringExtension
{
	/// <summary>
	/// The string must hold a plain integer, such as a coin label.
	/// </summary>
	public static int ToInt(this string value)
	{
		return int.Parse(value);
	}
}
