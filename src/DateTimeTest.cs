/*
 * Logs the current UnbiasedTime value, that time shifted by one day, 24 hours and 48 hours, and
 * ToDateTime of an empty string.
 */
using System;
using UnityEngine;

public class DateTimeTest : MonoBehaviour {

	void Start () {
		DateTime first = UnbiasedTime.Instance.Now();
		DateTime second = first.AddDays(1);
		DateTime third = first.AddHours(24);
		DateTime fourth = first.AddHours(48);

		Debug.Log("First : " + first);
		Debug.Log("Add 1 day : " + second);
		Debug.Log("Add 24 Hours : " + third);
		Debug.Log("Add 48 Hours : " + fourth);

		Debug.Log(DateTimeExtension.ToDateTime(string.Empty));
	}
}
