/*
 * Asset of gameplay tuning: speeds, combo and fit settings, coin rewards, save-life and
 * theme-change thresholds. It also hands out block movements in a loop, and the height tweaks on
 * success and failure can come from a per-score start table. Reset must run before a new game so
 * the movement sequence starts again from the first entry.
 */
using UnityEngine;

public class GamePlayData : ScriptableObject {

	public enum GamePlayMode { Normal, Challenge };

	public GamePlayMode gamePlayMode = GamePlayMode.Normal;
	public int gamePlayModeIndex = 0;

	public int challengeScore = 10;
	public int challengeRewardCoin = 10;
	
	public bool giveCoinEnabled = false;

	public int giveCoinEvery = 10;
	public int coinAmount = 10;
	public int bonusCoinAmount = 5;
	
	public BlockMovement[] blockMovements;
	int blockMovementIndex;
	
	public bool startBalanceEnabled = false;
	public StartBalance[] startBalances;
	
	public float fitThreshold = 15f;
	
	public bool resetComboWhenFailed = true;
	public float comboResetRotation = 360f;

	public float additionalHeightRatioWhenSucceed = 0.1f;

	public int maximumFitLevel = 15;

	public float initialFallingSpeed = 0.15f;
	public float maximumFallingSpeed = 1.1f;
	public float additionalFallingSpeed = 0.1f;
	public float fallingSpeedComboMultiplier = 0.01f; // ex: 0.1f -> 10% faster when 100% combo
	public float additionalNextTurnFallingSpeedRatio = 1.2f;

	public float initialRotationSpeed = 50f;
	public float maximumRotationSpeed = 80f;
	public float additionalRotationSpeed = 0.1f;
	public float rotationSpeedComboMultiplier = 0.001f; // ex: 0.1f -> 10% faster when 100% combo
	public float additionalNextTurnRotationSpeedRatio = 1.2f;
	
	public bool saveLifeEnabled = true;
	public int minimumScoreForSaveLife = 30;
	public float minimumBestScoreRatioForSaveLife = 0.8f;	// ex: 0.5f -> can save life if this record is half of the best

	public bool themeChangeEnabled = true;
	public int changeThemeAtEvery = 80;
	public int slowerSpeedAtEvery = 80;
	
	public void Reset() {
		blockMovementIndex = 0;
	}

	/// <summary>
	/// Returns the current movement and then advances, wrapping to 0 after the last, so three
	/// movements come out as 0, 1, 2, 0; the leading check also resets an index that equals the
	/// length.
	/// </summary>
	public BlockMovement GetNextBlockMovement() {
		if(blockMovementIndex==blockMovements.Length) blockMovementIndex	= 0;
		BlockMovement retValue = blockMovements[blockMovementIndex];
		blockMovementIndex++;
		if(blockMovementIndex==blockMovements.Length) blockMovementIndex = 0;
		return retValue;
	}

	[SerializeField] float reduceHeightWhenFailed = 0.5f;
	public float ReduceHeightWhenFailed {
		get {
			if(!startBalanceEnabled) return reduceHeightWhenFailed;
			// Score 1 reads startBalances[0], and any score past the table length falls back to
			// the serialized default, so with balances enabled this expects CurrentScore to be at
			// least 1.
			if(GameController.Instance.CurrentScore<=startBalances.Length) return startBalances[GameController.Instance.CurrentScore-1].reduceHeightWhenFailed; else return reduceHeightWhenFailed;
		}
	}

	[SerializeField] float addHeightWhenSucceed = 0.5f;
	public float AddHeightWhenSucceed {
		get {
			if(!startBalanceEnabled) return addHeightWhenSucceed;
			// Follows the same score-to-entry mapping as ReduceHeightWhenFailed.
			if(GameController.Instance.CurrentScore<=startBalances.Length) return startBalances[GameController.Instance.CurrentScore-1].addHeightWhenSucceed; else return addHeightWhenSucceed;
		}
	}
}

[System.Serializable]
public class StartBalance {
	public float reduceHeightWhenFailed = 1f;
	public float addHeightWhenSucceed = 1f;
}
