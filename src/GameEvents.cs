/// <summary>
/// Event types dispatched through the CommandManager; each is the name of the Command it runs.
/// </summary>
public static class GameEvents
{
	public const string DoContinueGame = "DoContinueGame";
	public const string DoPlayerDataReset = "DoPlayerDataReset";
	public const string DoStartGame = "DoStartGame";
	public const string OnCoinReceived = "OnCoinReceived";
	public const string OnQualityChanged = "OnQualityChanged";
	public const string OnThemeChanged = "OnThemeChanged";
	public const string OnThemePurchased = "OnThemePurchased";
}
