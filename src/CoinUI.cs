/*
 * Drives a coin counter whose labels hold the values themselves: CurrentCoinInt and
 * ReceivedCoinInt parse and rewrite the label text, so every tween counts by rewriting text. A
 * received label shows a pending amount. AddCoin and AddResultCoin wait, then tween it into the
 * total while it counts down to zero, then hide it. AddCoinImmediately counts up in timed steps
 * instead. Reset hides the received and result labels and caches their CanvasGroups, which the
 * show and add methods need, so Start must run before them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using GaldaBex.Utils;


public class CoinUI : UIComponent
{		
	public TextMeshProUGUI currentCoin;
	public TextMeshProUGUI receivedCoin;
	public TextMeshProUGUI resultCoin;

	CanvasGroup receivedCoinCanvasGroup;
	CanvasGroup resultCoinCanvasGroup;

	public override void Start()
	{
		Reset();
	}

	public void Reset()
	{
		if(receivedCoinCanvasGroup == null)
		{
			receivedCoinCanvasGroup = receivedCoin.GetComponent<CanvasGroup>();
		}
		if(resultCoinCanvasGroup == null)
		{
			resultCoinCanvasGroup = resultCoin.GetComponent<CanvasGroup>();
		}
		receivedCoinCanvasGroup.alpha = 0;
		resultCoinCanvasGroup.alpha = 0;
	}

	public void SetCoin(int coin)
	{
		currentCoin.text = coin.ToString();  
	}

	public void ShowResultCoin(int coin)
	{
		resultCoinCanvasGroup.alpha = 1;
		resultCoin.text = coin.ToString();
	}

	public void Beep()
	{
		soundEffector.PlaySound("Beep");
		// Completing any running shake first puts the transform back at its rest X, so the new
		// shake starts from 10 units to the right of the true position and not from a mid-shake
		// offset.
		transform.DOKill(true);
		transform.DOLocalMoveX(10, 0.5f).From().SetEase(Ease.OutElastic);
		// Blinks the total red: 10 yoyo loops of 0.04s each take 0.4s, and the label is then set
		// back to white.
		DOTween.To(()=> currentCoin.color, x=> currentCoin.color = x, Color.red,0.04f)
			.SetEase(Ease.Linear) .SetLoops(10, LoopType.Yoyo)
			.OnComplete(()=>
			{
				currentCoin.color = Color.white;
			});
	}

	public void AddCoinImmediately(int coinAmount)
	{
		receivedCoinCanvasGroup.alpha = 1;
		receivedCoin.text = coinAmount.ToString();
		soundEffector.PlaySound("Coins");	
		StartCoroutine(AnimateCurrentCoin(CurrentCoinInt + coinAmount));
	}


	IEnumerator AnimateCurrentCoin(int targetValue)
	{
		int current = CurrentCoinInt;
		// Counts up one per frame step to the target itself, so a reward of 100 takes about 2
		// seconds; a negative amount skips the loop.
		for(int i = current; i <= targetValue; i++)
		{
			currentCoin.text = i.ToString();
			yield return new WaitForSeconds(0.02f);
		}
		receivedCoinCanvasGroup.alpha = 0;
	}

	public void AddResultCoin(int coinAmount)
	{
		resultCoin.GetComponent<CanvasGroup>().alpha = 0;
		receivedCoinCanvasGroup.alpha = 1;
		receivedCoin.text = coinAmount.ToString();

		// The count starts after 2s and the label is hidden 1s later, as the count tweens finish.
		DelayedCaller.DelayedCall(this, 2f, ()=>
		{
			soundEffector.PlaySound("Coins");	
			// Both tweens last 1s, so the total climbs while the received label falls to 0, e.g.
			// 120 plus 30 reaches 150 as 30 reaches 0.
			DOTween.To(()=> CurrentCoinInt, x=> CurrentCoinInt = x, CurrentCoinInt + coinAmount, 1);
			DOTween.To(()=> ReceivedCoinInt, x=> ReceivedCoinInt = x, 0, 1);
		});
		DelayedCaller.DelayedCall(this, 3f, ()=>
		{
			receivedCoinCanvasGroup.alpha = 0;
		});
	}

	public void AddCoin(int coinAmount)
	{
		resultCoin.GetComponent<CanvasGroup>().alpha = 0;
		soundEffector.PlaySound("Coin");	

		receivedCoinCanvasGroup.alpha = 1;
		receivedCoin.text = coinAmount.ToString();

		DelayedCaller.DelayedCall(this, 1f, ()=>
		{
			soundEffector.PlaySound("Coins");	
			// Same flow as AddResultCoin with shorter delays: counting starts at 1s and the label
			// hides at 2s.
			DOTween.To(()=> CurrentCoinInt, x=> CurrentCoinInt = x, CurrentCoinInt + coinAmount, 1);
			DOTween.To(()=> ReceivedCoinInt, x=> ReceivedCoinInt = x, 0, 1);
		});
		DelayedCaller.DelayedCall(this, 2f, ()=>
		{
			receivedCoinCanvasGroup.alpha = 0;
		});
	}

	public void ConsumeCoin(int coinAmount)
	{
		soundEffector.PlaySound("Coins");	
		receivedCoinCanvasGroup.alpha = 0;
		// The target is read from the label once, at call time, e.g. 250 minus 40 tweens down to
		// 210 over 1s.
		DOTween.To(()=> CurrentCoinInt, x=> CurrentCoinInt = x, CurrentCoinInt - coinAmount, 1);
	}
		
	public int CurrentCoinInt
	{
		// The label text is the only store of the total, so any other write to currentCoin.text
		// changes the value seen here.
		get { return currentCoin.text.ToInt(); }
		set { currentCoin.text = value.ToString(); }
	}

	public int ReceivedCoinInt
	{
		get { return receivedCoin.text.ToInt(); }
		set { receivedCoin.text = value.ToString(); }
	}

	public void Show()
	{
		DOTween.To(()=> Alpha, x=> Alpha = x, 1, 0.5f);
	}

	public void ShowImmediately()
	{
		Alpha = 1;
	}

	public void Hide()
	{		
		DOTween.To(()=> Alpha, x=> Alpha = x, 0, 0.5f);
	}
}
