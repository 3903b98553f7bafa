using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// Central per-frame driver: reads input, advances the swing and fall of blocks by phase, and keeps
/// speed, combo and pause state.
/// </summary>
public class GameController : MonoBehaviour
{
    private static GameController instance;

    public DataManager dataManager;
    public SocialManager socialManager;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public BGMPlayer bgmPlayer;
    public SceneParticleGenerator sceneParticleGenerator;
    public BackGround backGround;
    public FPSCalculator fpsCalculator;
    public SnapFitCamera snapFitCamera;
    public DynamicScript dynamicScript;
    public UI ui;
    [Range(0, 1)]
    public float gameSpeed = 1f;

    /// <summary>
    /// Backing fields are public so they show in the inspector, but writes should go through
    /// FallingSpeed and RotationSpeed to get the maximum clamp.
    /// </summary>
    public float _fallingSpeed;
    public float _rotationSpeed;

    bool isPaused;
    bool isFitted;
    private int fitCombo;
    float elapsedRotationAfterFit;
    float elapsedTime;

    public Action OnTapped;

    public GameController()
    {
    }

    public GamePhase CurrentPhase { get; set; }

    public ThemeData CurrentTheme { get; set; }

    public ObscuredInt CurrentScore { get; set; }

    public ObscuredInt EarnedCoin { get; set; }

    public ObscuredInt CumulativeFit { get; set; }

    public bool SaveLifeUsed { get; set; }

    public float NextTurnAdditionalFallingSpeed { get; set; }

    public float NextTurnAdditionalRotationSpeed { get; set; }

    public bool AutoPauseOnFocus { get; set; }

    public float PlayedTime { get; set; }

    public float OriginalScreenWidth { get; set; }

    public float OriginalScreenHeight { get; set; }

    /// <summary>
    /// Lazily found in the scene on first access; returns null if no GameController exists yet.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameController)) as GameController;
            }
            return instance;
        }
    }

    void Start()
    {
        AutoPauseOnFocus = true;
        OriginalScreenWidth = Screen.width;
        OriginalScreenHeight = Screen.height;
        GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_GAME_LAUNCHED));
        // Hooked here so every log message reaches HandleLog from startup on.
        Application.logMessageReceived += HandleLog;

        // On low memory, unused assets are dropped and a full collection is forced.
        Application.lowMemory += OnLowMemory;
    }

    void OnLowMemory()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
    }

    /// <summary>
    /// Focus loss pauses and focus gain resumes only while AutoPauseOnFocus is true; turn it off
    /// while an external screen owns focus.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (!AutoPauseOnFocus)
        {
            return;
        }

        if (focus)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    void Update()
    {
        // Time scale is reapplied every frame so gameSpeed changes, such as the tutorial slowdown,
        // take effect, but never while paused, or it would undo Pause.
        if (!isPaused)
        {
            Time.timeScale = gameSpeed;
        }
        if (Input.GetMouseButtonDown(0))
        {
            GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_TAPPED));
            if (OnTapped != null)
                OnTapped();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_BACK_KEY_CLICKED));
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_COIN_RECEIVED, 10000));
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent("OnSettingResetClicked"));
        }

        // Keeps Creature.Scale from shrinking below the configured minimum.
        if (Creature.Scale < dataManager.blockFormatData.minimumCreatureScale)
        {
            Creature.Scale = dataManager.blockFormatData.minimumCreatureScale;
        }

        PlayedTime += Time.deltaTime;

        // Non-short-circuit OR: both sides are evaluated; no phase logic runs until both current
        // and next blocks exist.
        if (blockHolder.CurrentBlock == null | blockHolder.NextBlock == null)
        {
            return;
        }

        switch (CurrentPhase)
        {
            case GamePhase.Tutorial:
                ProcessFitting();
                ProcessMovement();
                break;
            case GamePhase.Starting:
                ProcessMovement();
                break;
            case GamePhase.Moving:
                ProcessMovement();
                break;
            case GamePhase.Inserting:
                ProcessMovement();
                break;
            case GamePhase.Waiting:
                // Fill rate is the gap between blocks over 3, so a gap of 1.5 shows a half-full
                // indicator.
                ui.playUI.lifeIndicator.FillRate = blockHolder.DistanceBetweenBlocks / 3f;

                // Rotation since the last fit accumulates scaled by speed; once it passes
                // comboResetRotation the combo drops to 0.
                elapsedRotationAfterFit += Time.deltaTime * RotationSpeed;

                if(elapsedRotationAfterFit > dataManager.gamePlayData.comboResetRotation && FitCombo > 0)
                {
                    FitCombo = 0;
                }

                ProcessFitting();
                ProcessFalling();
                ProcessMovement();
                break;
        }
    }

    /// <summary>
    /// Score starts at 1, not 0; ProcessFitting treats score 1 as the first block of the tutorial.
    /// </summary>
    public void Reset()
    {       
        PlayedTime = 0f;
        elapsedRotationAfterFit = 0;
        CurrentScore = 1;
        SaveLifeUsed = false;
        FitCombo = 0;
        EarnedCoin = 0;
        isFitted = false;
        CumulativeFit = 0;
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        NextTurnAdditionalFallingSpeed = 0;
        NextTurnAdditionalRotationSpeed = 0;
    }

    /// <summary>
    /// Pause also mutes all audio through AudioListener.volume; Resume restores it to full volume.
    /// </summary>
    public void Pause()
    {
        isPaused = true;
        Time.timeScale = 0;
        AudioListener.volume = 0;
    }

    public void Resume()
    {
        isPaused = false;
        Time.timeScale = gameSpeed;
        AudioListener.volume = 1;
    }

    public bool IsPaused
    {
        get
        {
            return isPaused;
        }
    }

    public void DispatchEvent(eDriven.Core.Events.Event evt)
    {
        GaldaBex.MVC.CommandManager.DispatchEvent(evt);
    }

    public void ResetSpeed()
    {
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        NextTurnAdditionalFallingSpeed = 0f;
        NextTurnAdditionalRotationSpeed = 0f;
    }

    /// <summary>
    /// Speeds grow geometrically per level and then take the per-turn bonus, e.g. initial 2, ratio
    /// 1.1, level 2, bonus 0.5 gives 2 x 1.1 x 1.1 + 0.5 = 2.92, capped by the setters.
    /// </summary>
    public void ChangeSpeed(int level)
    {
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;

        for (int i = 0; i < level; i++)
        {
            FallingSpeed *= dataManager.gamePlayData.additionalNextTurnFallingSpeedRatio;
            RotationSpeed *= dataManager.gamePlayData.additionalNextTurnRotationSpeedRatio;
        }
        FallingSpeed += NextTurnAdditionalFallingSpeed;
        RotationSpeed += NextTurnAdditionalRotationSpeed;
    }

    public void StartGame()
    {
        PlayedTime = 0f;
        ResetSpeed();
    }

    void ProcessFalling()
    {
        // The current block only falls after the tutorial has been played; during the tutorial it
        // stays put until tapped.
        if (dataManager.playerData.tutorialPlayed)
        {
            blockHolder.CurrentBlock.transform.Translate(new Vector3(0,-CalculatedFallingSpeed * Time.deltaTime,0));
        }

        // A negative gap means the block passed its slot; this fires ON_INSERT_FAILED on every
        // frame the condition holds.
        if (blockHolder.DistanceBetweenBlocks < 0f)
        {
            GaldaBex.MVC.CommandManager.DispatchEvent(new GamePlayEvent(GamePlayEvent.ON_INSERT_FAILED));
        }
    }

    /// <summary>
    /// The top two blocks swing at full speed, the third at 80% and the fourth at 60%.
    /// </summary>
    void ProcessMovement()
    {
        float rotationSpeed = CalculatedRotationSpeed;

        if (blockHolder.GetBlockRelatively(0).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(0).Movement(rotationSpeed);
        }

        if (blockHolder.GetBlockRelatively(1).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(1).Movement(rotationSpeed);
        }

        if (blockHolder.GetBlockRelatively(2).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(2).Movement(rotationSpeed * 0.8f);
        }

        if (blockHolder.GetBlockRelatively(3).currentStatus == BlockStatus.Active)
        {
            blockHolder.GetBlockRelatively(3).Movement(rotationSpeed * 0.6f);
        }
    }

    /// <summary>
    /// Lerp factors are applied per frame, so highlight and grey-out colours ease in over several
    /// frames rather than switching at once.
    /// </summary>
    void ProcessFitting()
    {
        if (blockHolder.NextBlock.CheckFitting(blockHolder.CurrentBlock, dataManager.gamePlayData.fitThreshold))
        {
            blockHolder.CurrentBlock.Color = Color.Lerp(blockHolder.CurrentBlock.Color, dataManager.blockFormatData.fittingHighlightColor, 0.6f);
            
            if (!dataManager.playerData.tutorialPlayed)
            {
                blockHolder.NextBlock.FitGuideAlpha = Mathf.Lerp(blockHolder.NextBlock.FitGuideAlpha, 1f, 0.2f);
            }

            // isFitted makes the guide sound and tap guide fire only on the frame the block first
            // enters the fit range.
            if (!isFitted)
            {
                soundEffector.PlaySound("FitGuide");

                if (!dataManager.playerData.tutorialPlayed)
                {
                    // On the first tutorial block the game slows to 0.2 while fitted; leaving the
                    // fit range restores speed 1.
                    if (CurrentScore == 1)
                    {
                        gameSpeed = 0.2f;
                        ui.tutorialUI.PlayTapGuide(true);
                    }
                    else
                    {
                        ui.tutorialUI.PlayTapGuide(false);
                    }
                }
            }
            isFitted = true;
        }
        else
        {
            blockHolder.CurrentBlock.Color = Color.Lerp(blockHolder.CurrentBlock.Color, Color.grey, 0.3f);

            if (!dataManager.playerData.tutorialPlayed)
            {
                blockHolder.NextBlock.FitGuideAlpha = Mathf.Lerp(blockHolder.NextBlock.FitGuideAlpha, 0.2f, 0.2f);
                ui.tutorialUI.StopTapGuide();
            }

            if (isFitted && !dataManager.playerData.tutorialPlayed)
            {
                gameSpeed = 1f;
            }
            isFitted = false;
        }
    }

    /// <summary>
    /// Any write, including resetting to 0, restarts the rotation counter and re-tweens background,
    /// particles and music to the new level.
    /// </summary>
    public int FitCombo
    {
        set
        {
            fitCombo = value;
            elapsedRotationAfterFit = 0f;
            // The previous fall-speed tween is killed so tweens from consecutive combo changes
            // don't fight over the value.
            DOTween.Kill(backGround);
            DOTween.To(() => backGround.fallSpeed, x => backGround.fallSpeed = x, FitLevel / -10f, 0.5f).SetEase(Ease.Linear).SetTarget(backGround);
            // Particle blower only runs above a combo of 7 and scales with FitLevel, e.g. level 10
            // gives gravity -0.5 and 80 particles.
            if (fitCombo > 7)
            {
                sceneParticleGenerator.BlowerGravity = -FitLevel / 20f;
                sceneParticleGenerator.BlowerParticles = FitLevel * 8;
            }
            else
            {
                sceneParticleGenerator.BlowerGravity = 0f;
                sceneParticleGenerator.BlowerParticles = 0;
            }

            if (fitCombo > 14)
            {
                // Choir fades in above combo 14 and reaches full volume at 29, e.g. combo 20 gives
                // 0.4; the main track gets the rest, so the two volumes sum to 1.
                bgmPlayer.ChoirVolume = Mathf.Min(new float[] { 1f, (fitCombo - 14) / 15f });
            }
            else
            {
                bgmPlayer.ChoirVolume = 0;
            }
            bgmPlayer.Volume = 1 - bgmPlayer.ChoirVolume;
        }
        get
        {
            return fitCombo;
        }
    }


    public float FallingSpeed
    {
        set
        {
            _fallingSpeed = Mathf.Min(dataManager.gamePlayData.maximumFallingSpeed, value);
        }
        get
        {
            return _fallingSpeed;
        }
    }

    public float RotationSpeed
    {
        set
        {
            _rotationSpeed = Mathf.Min(dataManager.gamePlayData.maximumRotationSpeed, value);
        }
        get
        {
            return _rotationSpeed;
        }
    }

    /// <summary>
    /// Combo bonus uses FitLevel, so the boost stops growing at maximumFitLevel, and the total is
    /// clamped again to the maximum.
    /// </summary>
    public float CalculatedFallingSpeed
    {
        get
        {
            return Mathf.Min(dataManager.gamePlayData.maximumFallingSpeed , FallingSpeed + FitLevel * dataManager.gamePlayData.fallingSpeedComboMultiplier);
        }
    }

    public float CalculatedRotationSpeed
    {
        get
        {
            return Mathf.Min(dataManager.gamePlayData.maximumRotationSpeed, RotationSpeed + FitLevel * dataManager.gamePlayData.rotationSpeedComboMultiplier);
        }
    }
    public int FitLevel
    {
        get
        {
            return Mathf.Min(dataManager.gamePlayData.maximumFitLevel, fitCombo);
        }
    }
    /// <summary>
    /// Uses the raw combo, not FitLevel, so the particle count keeps growing past the fit-level
    /// cap, e.g. combo 10 gives 50.
    /// </summary>
    public int FitParticleAmount
    {
        get
        {
            return 20 + fitCombo * 3;
        }
    }

    public bool IsInternetAvailable
    {
        get
        {
            return (Application.internetReachability != NetworkReachability.NotReachable);
        }
    }
}
