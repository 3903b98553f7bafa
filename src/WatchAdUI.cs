/*
 * Shows a popup offering coins for watching an ad. Show sets the coin amount and drops the panel
 * from y 600 to 0 while fading in, and Hide moves it back up while fading out. The play button
 * only dispatches an event and leaves hiding to listeners. The close button hides the panel, then
 * calls OnCloseClicked if it is set.
 */
using UnityEngine;
using DG.Tweening;
using GaldaBex.Utils;
using UnityEngine.UI;
using TMPro;

public class WatchAdUI : UIComponent
{
	public const string ON_WATCH_AD_BUTTON_CLICKED = "OnWatchAdButtonClicked";

	public CloseButton CloseButton;
	public UIButton PlayButton;
	public TextMeshProUGUI WatchAd;
	public TextMeshProUGUI CoinAmount;

	public System.Action OnCloseClicked;

	override public void Start()
	{
		base.Start();
		ResetText ();
		PlayButton.button.onClick.AddListener(()=>
		{
			DispatchEvent(new GamePlayEvent(ON_WATCH_AD_BUTTON_CLICKED));
		});

		this.CloseButton.button.onClick.AddListener (() =>
		{
			Hide ();
			if (OnCloseClicked != null)
			{
				OnCloseClicked ();
			}
		});
	}

	#region implemented abstract members of UIComponent

	public override void ResetText ()
	{
		WatchAd.text = dataManager.gameTextData.WatchAd.Text;
	}

	#endregion

	public void Show(int coin)
	{
		ResetText ();
		CoinAmount.GetComponent<TextMeshProUGUI>().text = coin.ToString ();
		GetComponent<RectTransform>().DOLocalMoveY(600, 0);
		this.DoAlpha(1, 0.3f).SetEase(Ease.OutBack);;
		GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutElastic);;
	}

	public void Hide()
	{
		GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);;
		this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);;
	}
}
