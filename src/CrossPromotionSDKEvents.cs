using UnityEngine;

/// <summary>
/// Pauses the game while the cross-promotion is on screen and resumes it when closed.
/// </summary>
public class CrossPromotionSDKEvents : MonoBehaviour {

	public void onStartCrosspromotion()
	{
		GameController.Instance.Pause();
	}

	public void onCloseCrosspromotion()
	{
		GameController.Instance.Resume();
	}
}
