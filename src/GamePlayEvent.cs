using eDriven.Core.Events;

/// <summary>
/// Event type carrying one optional payload; each constructor fills exactly one field and leaves
/// the others at their defaults, so handlers must read the field that matches the type.
/// </summary>
public class GamePlayEvent : Event
{
    public const string ON_TAPPED = "OnTapped";
    public const string ON_GAME_LAUNCHED = "OnGameLaunched";
    public const string DO_START_TITLE = "DoStartTitle";
    public const string ON_TITLE_CLICKED = "OnTitleClicked";
    public const string DO_START_TUTORIAL = "DoStartTutorial";
    public const string DO_START_HOME = "DoStartHome";
    public const string ON_THEME_CHANGED = "OnThemeChanged";
    public const string DO_START_GAME = "DoStartGame";
    public const string DO_RESET_GAME = "DoResetGame";
    public const string DO_SHOW_SAVE_LIFE = "DoShowSaveLife";
    public const string DO_CONTINUE_GAME = "DoContinueGame";
    public const string DO_SHOW_RESULT = "DoShowResult";
    public const string DO_RESTART_GAME = "DoRestartGame";
    public const string DO_INSERT_BLOCK = "DoInsertBlock";
    public const string ON_INSERT_SUCCEED = "OnInsertSucceed";
    public const string ON_INSERT_FAILED = "OnInsertFailed";
    public const string ON_CHALLENGE_SUCCEED = "OnChallengeSucceed";
    public const string ON_CHALLENGE_FAILED = "OnChallengeFailed";
    public const string ON_BACK_KEY_CLICKED = "OnBackKeyClicked";
    public const string ON_COIN_RECEIVED = "OnCoinReceived";
    public const string ON_RETURN_COIN_RECEIVED = "OnReturnCoinReceived";
    public const string ON_THEME_PURCHASED = "OnThemePurchased";
    public const string ON_QUALITY_CHANGED = "OnQualityChanged";

    /// <summary>
    /// Payload for numeric events such as coin amounts; stays 0 when a non-int constructor was
    /// used.
    /// </summary>
    public int num;
    public PlayerData playerData;
    public ThemeData themeData;
    public GamePlayData gamePlayData;

    /// <summary>
    /// Bare event with no payload; all payload fields stay null or 0.
    /// </summary>
    public GamePlayEvent(string type) : base(type) { }
    public GamePlayEvent(string type, int num) : base(type)
    {
        this.num = num;
    }
    public GamePlayEvent(string type, PlayerData playerData) : base(type)
    {
        this.playerData = playerData;
    }
    public GamePlayEvent(string type, ThemeData themeData) : base(type)
    {
        this.themeData = themeData;
    }
    public GamePlayEvent(string type, GamePlayData gamePlayData) : base(type)
    {
        this.gamePlayData = gamePlayData;
    }
}
