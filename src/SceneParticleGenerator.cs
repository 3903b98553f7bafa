/*
 * Moves a background particle scroller with relative DOTween moves and passes emission rate and
 * gravity to a ParticleEffector. Start turns off both of the blower's values.
 */
using UnityEngine;
using DG.Tweening;

public class SceneParticleGenerator : MonoBehaviour {
	
	public Transform ParticleScroller;
	public ParticleEffector blower;
	
	void Start () {
		BlowerParticles = 0;
		BlowerGravity = 0;
	}
	
	public void Scroll(float duration) {
		// Relative moves, so each call shifts one more unit back in Z and up in Y from wherever
		// the scroller is.
		ParticleScroller.DOLocalMoveZ(-1, duration)
			.SetEase(Ease.InOutSine)
			.SetRelative()
			;
		ParticleScroller.DOLocalMoveY(1, duration)
			.SetEase(Ease.InOutSine)
			.SetRelative()
			;
	}
	
	public void MoveLeft() {
		// MoveLeft shifts +1 on X and MoveRight −1, so one of each returns the scroller to its X.
		ParticleScroller.DOLocalMoveX(1, 0.3f)
			.SetEase(Ease.OutSine)
			.SetRelative()
			;
	}
	
	public void MoveRight() {
		ParticleScroller.DOLocalMoveX(-1, 0.3f)
			.SetEase(Ease.OutSine)
			.SetRelative()
			;
	}
	
	public float BlowerParticles {
		set {
			blower.RateOverTime = value;
		}
	}
	
	public float BlowerGravity {
		set {
			blower.Gravity = value;
		}
	}
}
