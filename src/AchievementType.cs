/// <summary>
/// Declares no values, so only casts and the default 0 exist.
/// </summary>
public enum AchievementType
{
}
