/*
 * Plays a Click sound on each click unless playSound is off, and pops the button's scale up from
 * 0.9.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIButton : MonoBehaviour {

	public Button button;
	public SoundEffector soundEffector;
	public bool playSound = true;

	void Start()
	{
		button.onClick.AddListener(()=>
		{
			if(playSound)
			{
				soundEffector.PlaySound("Click");
			}
			GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
		});
	}
}
