/*
 * Keeps one MobileNativeBehaviour in the scene and forwards alert button presses named "1", "2" or
 * "3" to the matching callback.
 */
using System;
using UnityEngine;

public class MobileNativeBehaviour : MonoBehaviour {
	private static MobileNativeBehaviour _instance;
	
	public static MobileNativeBehaviour instance {
		get {
			// Finds an existing component on first use, or creates a GameObject named after the
			// MobileNative type to hold one.
			if (_instance == null) {
				_instance = FindObjectOfType<MobileNativeBehaviour>();
				
				if (_instance == null) {
					GameObject go = new GameObject(typeof(MobileNative).Name);
					_instance = go.AddComponent<MobileNativeBehaviour>();
				}
			}
			
			return _instance;
		}
	}
	
	public Action onClickButton1;

	public Action onClickButton2;

	public Action onClickButton3;
	
	void OnClickAlert(string buttonName) {
		// Any other button name, or a callback that is not set, does nothing.
		switch (buttonName) {
		case "1":
			if (onClickButton1 !=  null) {
				onClickButton1();
			}
			break;
		case "2":
			if (onClickButton2 != null) {
				onClickButton2();
			}
			break;
		case "3":
			if (onClickButton3 != null) {
				onClickButton3();
			}
			break;
		}
	}
}
