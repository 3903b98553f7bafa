/*
 * Asset that pairs an achievement category with its GPGS code.
 */
using UnityEngine;

[System.Serializable]
public class AchievementData : ScriptableObject
{
	public string gpgsCode = string.Empty;
	public AchievementType achievementType;
}
