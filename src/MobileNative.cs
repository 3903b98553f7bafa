using System;
using UnityEngine;

/// <summary>
/// The device's native dialogs. Button taps come back as OnClickAlert messages to the
/// MobileNativeBehaviour object, which is named after this class.
/// </summary>
public static class MobileNative
{
	private const string JAVA_CLASS = "com.galdabex.mobilenative.MobileNative";

	public static void Alert(string title, string message, string button1, string button2, string button3, Action onClickButton1, Action onClickButton2, Action onClickButton3)
	{
		MobileNativeBehaviour behaviour = MobileNativeBehaviour.instance;
		behaviour.onClickButton1 = onClickButton1;
		behaviour.onClickButton2 = onClickButton2;
		behaviour.onClickButton3 = onClickButton3;

		using (AndroidJavaClass javaClass = new AndroidJavaClass(JAVA_CLASS))
		{
			javaClass.CallStatic("alert", behaviour.gameObject.name, title, message, button1, button2, button3);
		}
	}

	public static void ShowLoading()
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass(JAVA_CLASS))
		{
			javaClass.CallStatic("showLoading");
		}
	}

	public static void HideLoading()
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass(JAVA_CLASS))
		{
			javaClass.CallStatic("hideLoading");
		}
	}
}
