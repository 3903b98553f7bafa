using System;

public static class DateTimeExtension
{
	/// <summary>
	/// Reads a date written by DateTime.ToString() in the current culture. An empty or unreadable
	/// string, as on the first launch, gives DateTime.MinValue.
	/// </summary>
	public static DateTime ToDateTime(this string value)
	{
		DateTime dateTime;
		if (DateTime.TryParse(value, out dateTime))
		{
			return dateTime;
		}
		return DateTime.MinValue;
	}
}
