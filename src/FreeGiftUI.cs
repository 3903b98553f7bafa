/*
 * Builds, once in Start, a paused, reusable sequence: it plays a fanfare, pops the gift in,
 * stretches it while shaking, then hides it and bursts coin and ribbon particles. PlayAnimation
 * replays it from the start.
 */
using UnityEngine;
using DG.Tweening;


public class FreeGiftUI : UIComponent {

	public Transform freeGift;
	public ParticleSystem coinEffect;
	public ParticleSystem ribbon1Effect;
	public ParticleSystem ribbon2Effect;
	Sequence seq;

	public override void Start()
	{
		// Turning off auto-kill keeps the sequence alive after it completes, so Restart can replay
		// it.
		seq = DOTween.Sequence().SetAutoKill(false);

		seq.AppendCallback(()=>
			{
				soundEffector.PlaySound("Fanfare");
			});
		seq.Append(freeGift.DOScale(0f, 0.3f).From().SetEase(Ease.OutBack));
		seq.Append(freeGift.DOScaleY(20f, 1f).SetEase(Ease.Linear));
		seq.Join(freeGift.DOScaleX(60f, 1f).SetEase(Ease.Linear));
		seq.Join(freeGift.DOScaleZ(60f, 1f).SetEase(Ease.Linear));
		seq.Join(freeGift.DOShakePosition(2, 15, 70, 90).SetEase(Ease.Linear));
		seq.AppendInterval(-1);
		seq.Append(freeGift.DOScale(0f, 0));
		seq.AppendCallback(()=>
			{
				coinEffect.Emit(30);
				ribbon1Effect.Emit(50);
				ribbon2Effect.Emit(50);
			});
		seq.Pause();
	}

	public void PlayAnimation()
	{
		seq.Restart();
	}
}
