/*
 * Title screen that reports a tap on its listener button as an OnTitleClicked event and requests a
 * banner ad once at Start.
 */
using DG.Tweening;
using eDriven.Core.Events;
using UnityEngine;
using UnityEngine.UI;

public class TitleUI : UIComponent
{
	public Image TitleImage;

	public Button tapListener;

	public Image block;
	public Image hole;

	public override void Start()
	{
		base.Start();
		tapListener.onClick.AddListener(()=>{
			DispatchEvent(new GamePlayEvent("OnTitleClicked"));	
		});

		MyAdsManager.Instance.ShowAds(eMyAdsTypes.Banner, "");

	}
	
	public void Show()
	{
		DOTween.To(() => Alpha, (x) => Alpha = x, 1f, 0.5f);
	}

	public void PlayPressAnimation(){
		GetComponent<Animator>().Play("Press");
	}

	public void Reset(){
		GetComponent<Animator>().Play("Idle");
	}

	public void Hide()
	{
		// Both tweens run together over 0.6 s: the panel moves to local Y 400 with a bounce ease
		// while it fades out.
		GetComponent<RectTransform>().DOLocalMoveY(400f, 0.6f).SetEase(Ease.InBounce);
		DOTween.To(() => Alpha, (x) => Alpha = x, 0f, 0.6f);
	}
}
