/*
 * Splash loader that survives the scene change. It fades the logo in, loads the "Fit" scene in the
 * background and draws a progress bar with IMGUI until FadeOut removes it. Start holds scene
 * activation until loading reaches 0.9, then tweens the bar onward and lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GaldaBex.Utils;
using DG.Tweening;

public class Loader : MonoBehaviour {
	
	public Camera loaderCamera;
	
	public Texture2D splashTexture;
	public Texture2D splashBG;
	public Texture2D whiteTexture;
	public Texture2D blackTexture;
	
	[System.NonSerialized] public float progress;
	[System.NonSerialized] public float logoOpacity;
	
	void Awake() {
		Time.timeScale = 1f;
		progress = 0f;
		logoOpacity = 0f;
		// Kept across the load so the splash keeps drawing over the new scene until FadeOut is
		// called from there.
		DontDestroyOnLoad(this);
	}
	
	IEnumerator Start() {
		yield return new WaitForSeconds(1f);
		DOTween.To(() => logoOpacity, x => logoOpacity = x, 1f, 0.5f);
		yield return new WaitForSeconds(1f);
		AsyncOperation a = SceneManager.LoadSceneAsync("Fit");
		a.allowSceneActivation = false;
		// With activation held, Unity stops progress at 0.9, so the loop exits there, and the bar
		// shows half the load, up to 0.45.
		while(!a.isDone && a.progress != 0.9f) {
			progress = a.progress/2f;
			yield return new WaitForEndOfFrame();
		}
		
		Debug.Log("[Loader] Loading complete");
		// Runs as a 5-second tween to 0.8 so the bar keeps moving while the new scene activates
		// and starts up.
		DOTween.To(() => progress, x => progress = x, .8f, 5f)
			.SetEase(Ease.Linear)
			.SetTarget(this)
			;
		a.allowSceneActivation = true;
	}
	
	void OnGUI(){
		GUI.color = new Color(1,1,1,1);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashBG);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashTexture, ScaleMode.ScaleToFit);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(0, Screen.height-2, (Screen.width*progress).ToInt(), 2), whiteTexture);
		// The black layer's alpha is 1 minus logoOpacity, so at opacity 0 the screen is fully
		// black, and FadeOut fades back to black.
		GUI.color = new Color(1,1,1,1-logoOpacity);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
	}
	
	public void FadeOut() {
		DOTween.To(() => logoOpacity, x => logoOpacity = x, 0f, 0.5f);
		// 0.51 seconds lets the 0.5-second fade finish before the object is destroyed.
		DelayedCaller.DelayedCall(0.51f, delegate () {
			Destroy(gameObject);
		});
	}
}
