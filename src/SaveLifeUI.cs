/*
 * Runs a countdown that offers to continue by watching an ad. Show resets the count to 6 and ticks
 * once right away. After that, NextCount reschedules itself every second through DelayedCaller,
 * and each tick plays a sound, animates the diamonds and lowers the number. When the count reaches
 * 1, the next scheduled step is Finish, which dispatches the result event. The skip button goes
 * straight to Finish, while the watch-ad button only dispatches its own event and does not stop
 * the countdown.
 */
using GaldaBex.Utils;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class SaveLifeUI : UIComponent
{
    public const string ON_SAVELIFE_WATCHAD_CLICKED = "OnSavelifeWatchadClicked";
    public ADSManager adsManager;
    public TextMeshProUGUI Count;
    public TextMeshProUGUI WatchAd;
    public TextMeshProUGUI TapToExit;
    public Image Diamond;
    public Image DiamondFill;
    public Image DiamondLeft;
    public Image DiamondRight;
    public Button WatchAdButton;
    public Button skipButton;

    private int currentCount;
    private Vector3 defaultDiamondFillScale;

    override public void Start()
    {
        base.Start();

        // Captured once so each tick can restore this scale before growing it, which keeps the
        // repeated 1.35x tweens from compounding.
        defaultDiamondFillScale = DiamondFill.rectTransform.localScale;

        WatchAdButton.onClick.AddListener(this.OnWatchAdButtonClicked);
        skipButton.onClick.AddListener(OnSkipButtonClicked);
    }

    public override void ResetText()
    {
        WatchAd.text = dataManager.gameTextData.SaveLife.Text + "  <sprite=4>";
        TapToExit.text = dataManager.gameTextData.TapToExit.Text;
    }

    public void OnWatchAdButtonClicked()
    {
        WatchAdButton.GetComponent<RectTransform>().DOScale(0.9f, 0.3f).From().SetEase(Ease.OutSine);

        DispatchEvent(new GamePlayEvent(ON_SAVELIFE_WATCHAD_CLICKED));
    }

    public void OnSkipButtonClicked()
    {
        Finish();
    }

    public void Show()
    {
        // Clears calls still pending from an earlier showing before a new countdown starts.
        DelayedCaller.KillOf(this);

        ResetText();

        currentCount = 6;

        DOTweenShortcut.DoAlpha(this, 1f, 0.5f);

        // Trace: the immediate tick shows 5, then 4, 3, 2 and 1 follow one second apart, and
        // Finish runs one second after 1 appears.
        NextCount();

        DelayedCaller.DelayedCall(this, 1f, NextCount);
    }

    public void NextCount()
    {
        // Clears calls pending for this object before this tick schedules its own next step.
        DelayedCaller.KillOf(this);

        soundEffector.PlaySound("Count", 1f, 1f);

        MoveDiamond();

        // Each tick resets the fill to full opacity and its original scale, then fades it out
        // while growing it to 1.35x over 0.5 s.
        DiamondFill.DOFade(1f, 0f);
        DiamondFill.DOFade(0f, 0.5f).SetEase(Ease.OutSine);
        DiamondFill.rectTransform.localScale = defaultDiamondFillScale;
        DiamondFill.rectTransform.DOScale(defaultDiamondFillScale * 1.35f, 0.5f).SetEase(Ease.Linear);

        currentCount--;

        Count.text = currentCount.ToString();

        // Counts above 1 schedule another tick, and at 1 the next step is Finish, so 0 is never
        // shown.
        if (currentCount > 1)
            DelayedCaller.DelayedCall(this, 1f, NextCount);
        else
            DelayedCaller.DelayedCall(this, 1f, Finish);
    }

    public void Finish()
    {
        // Cancelling pending calls means that after a skip the countdown does not dispatch the
        // event a second time.
        DelayedCaller.KillOf(this);
        DispatchEvent(new GamePlayEvent("DoShowResult"));
    }

    public void MoveDiamond()
    {
        DiamondLeft.DOFade(0f, 0f);

        DiamondRight.DOFade(0f, 0f);

        DiamondLeft.DOFade(0.3f, 0.5f);

        DiamondRight.DOFade(0.3f, 0.5f);
        
        // The side diamonds snap to ±255 and slide to the center over 1 s while fading up to 0.3
        // alpha, matching the one-second tick.
        DiamondLeft.rectTransform.DOLocalMoveX(-255f, 0f);

        DiamondRight.rectTransform.DOLocalMoveX(255f, 0f);

        DiamondLeft.rectTransform.DOLocalMoveX(0, 1f).SetEase(Ease.Linear);

        DiamondRight.rectTransform.DOLocalMoveX(0, 1f).SetEase(Ease.Linear);
    }

    public void Hide()
    {
        DOTweenShortcut.DoAlpha(this, 0f, 0.5f);

        // Stops the countdown, so hiding before it ends dispatches no result event.
        DelayedCaller.KillOf(this);
    }
}
