/*
 * Wires a button so each click plays the Click sound, pops its scale up from 0.9, then invokes the
 * optional OnCloseButtonClicked callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CloseButton : MonoBehaviour {

	public Button button;
	public SoundEffector soundEffector;
	public System.Action OnCloseButtonClicked;

	void Start()
	{
		button.onClick.AddListener(()=>
		{
			soundEffector.PlaySound("Click");
			GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
			if(OnCloseButtonClicked != null)
			{
				OnCloseButtonClicked();
			}
		});
	}
}
