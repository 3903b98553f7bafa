/*
 * Text-labelled button that plays the Click sound and pops its scale up from 0.9 on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class UITextButton : MonoBehaviour {

	public TextMeshProUGUI text;
	public Button button;
	public SoundEffector soundEffector;

	void Start()
	{
		button.onClick.AddListener(()=>
		{
			soundEffector.PlaySound("Click");
			GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
		});
	}
}
