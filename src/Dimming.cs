using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Dimming : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Starts faded out and inactive, so the first Show fades up from transparent.
		Hide();
	}
	
	public void Show()
	{
		// Activating first lets the fade to 0.7 run and the image block input behind it; a hide
		// still fading is killed so its end does not deactivate the shown dimming.
		gameObject.SetActive(true);
		GetComponent<Image>().DOKill();
		GetComponent<Image>().DOFade(0.7f, 0.3f);
	}

	public void Hide()
	{
		GetComponent<Image>().DOFade(0f, 0.3f).OnComplete(()=>
		{
			gameObject.SetActive(false);
		});
	}
}
