/*
 * Shows a message popup with a localized confirm label. It drops in from 600 units above while
 * fading in, and Hide slides it back up while fading out. Confirm clicks reach the optional
 * OnConfirmClicked callback.
 */
using System;
using UnityEngine;
using TMPro;
using DG.Tweening;
using GaldaBex.Utils;


public class ConfirmPopupUI : UIComponent {

	public TextMeshProUGUI Text;
	public UITextButton ConfirmButton;

	public Action OnConfirmClicked;

	public override void Start()
	{			
		base.Start();
		ConfirmButton.button.onClick.AddListener(()=>
		{
			if(OnConfirmClicked != null)
			{
				OnConfirmClicked();
			}
		});
	}

	public override void ResetText()
	{
		ConfirmButton.text.text = dataManager.gameTextData.Confirm.Text;
	} 

	public void Show(string message)
	{		
		Text.text = message;
		ResetText();
		// A zero-duration move snaps the popup up first, so every show drops from the same spot.
		GetComponent<RectTransform>().DOLocalMoveY(600, 0);

		DOTweenShortcut.DoAlpha(this, 1, 0.3f).SetEase(Ease.OutSine);
		GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
	}

	public void Hide()
	{
		GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
		DOTweenShortcut.DoAlpha(this, 0, 0.5f).SetEase(Ease.OutSine);
	}

}
