/*
 * Spins the badge image one full turn every six seconds at constant speed, looping forever.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ChallengeIcon : UITextButton {

	public Image badge;
	public TextMeshProUGUI newText;

	void Awake()
	{
		badge.transform.DORotate(new Vector3(0, 0, -360), 6, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
	}
}
