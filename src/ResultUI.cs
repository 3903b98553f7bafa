/*
 * Runs the end-of-round result panel in one of three layouts: a Normal-mode score against the
 * record, a challenge success, or a challenge failure. Each layout sets which labels, crown,
 * trophy and record text are visible, then fades in from zero alpha. A tap on tapListener
 * dispatches a restart event, and the score and free-gift buttons dispatch their own events for
 * other components to handle. Start also launches looping tweens that never end: a bobbing
 * free-gift icon and blinking record, success and fail labels.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class ResultUI : UIComponent
{
    public const string ON_RESULT_SCORE_CLICKED = "OnResultScoreClicked";
    public const string ON_FREE_GIFT_CLICKED = "OnFreeGiftClicked";
    public UIButton ScoreButton;
    public UIButton FreeGiftButton;
    public Image FreeGift;
    public Image Crown;
	public TextMeshProUGUI BestScore;
	public TextMeshProUGUI CurrentScore;
    public TextMeshProUGUI NewRecord;
    public TextMeshProUGUI TapToRestart;
    public Image trophy;
    public TextMeshProUGUI successText;
    public TextMeshProUGUI failText;
    public Button tapListener;
    public RectTransform squareBannerGuideLower;
    public RectTransform squareBannerGuideAbove;

    public override void Start()
    {
        base.Start();

        // Placeholder zeros until one of the Show methods writes real values.
        CurrentScore.text = "0";
        BestScore.text = "0";

        tapListener.onClick.AddListener(delegate
        {
            DispatchEvent(new GamePlayEvent("DoRestartGame"));
        });

        ScoreButton.button.onClick.AddListener(delegate
        {
            DispatchEvent(new GamePlayEvent(ON_RESULT_SCORE_CLICKED));
        });

        FreeGiftButton.button.onClick.AddListener(delegate
        {
            DispatchEvent(new GamePlayEvent(ON_FREE_GIFT_CLICKED));
        });

        // An instant relative 6-unit drop followed by a 12-unit relative yoyo, looped endlessly,
        // makes the icon bob up and down.
        FreeGift.rectTransform.DOLocalMoveY(-6f, 0f).SetRelative();
        FreeGift.rectTransform.DOLocalMoveY(12f, 0.3f).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

        // The Yoyo loop over an instant fade-out, a 0.1 s wait and an instant fade-in flips the
        // label between hidden and shown, so it blinks on a rhythm of about 0.1 s.
        Sequence newRecordSequence = DOTween.Sequence();
        newRecordSequence.SetLoops(-1, LoopType.Yoyo);
        newRecordSequence.Append(NewRecord.DOFade(0f, 0f));
        newRecordSequence.AppendInterval(0.1f);
        newRecordSequence.Append(NewRecord.DOFade(1f, 0f));

        // The success and fail labels blink with the same pattern.
        Sequence successTextSequence = DOTween.Sequence();
        successTextSequence.SetLoops(-1, LoopType.Yoyo);
        successTextSequence.Append(successText.DOFade(0f, 0f));
        successTextSequence.AppendInterval(0.1f);
        successTextSequence.Append(successText.DOFade(1f, 0f));

        Sequence failTextSequence = DOTween.Sequence();
        failTextSequence.SetLoops(-1, LoopType.Yoyo);
        failTextSequence.Append(failText.DOFade(0f, 0f));
        failTextSequence.AppendInterval(0.1f);
        failTextSequence.Append(failText.DOFade(1f, 0f));
    }

    /// <summary>
    /// Within this class only ShowNormalSucceed calls this, so the challenge layouts keep whatever
    /// these labels last held.
    /// </summary>
    public override void ResetText()
    {
        NewRecord.text = dataManager.gameTextData.NewRecord.Text;
        TapToRestart.text = dataManager.gameTextData.TapToRestart.Text;
        successText.text = dataManager.gameTextData.Success.Text;
        failText.text = dataManager.gameTextData.Fail.Text;
    }

    public void ShowFreeGift()
    {
        FreeGiftButton.gameObject.SetActive(true);
    }

    public void HideFreeGift()
    {
        FreeGiftButton.gameObject.SetActive(false);
    }

    public void ShowNormalSucceed(int bestScore, int currentScore)
    {
        ResetText();

        successText.gameObject.SetActive(false);
        failText.gameObject.SetActive(false);
        trophy.gameObject.SetActive(false);

        // bestScore is the stored record. With bestScore 12 and currentScore 15, the new-record
        // branch hides the crown and record line and shows the blinking NewRecord label. A tie (12
        // and 12) counts as no new record.
        BestScore.text = dataManager.gameTextData.Record.Text + " " + bestScore;
        CurrentScore.text = currentScore.ToString();

        if (currentScore > bestScore)
        {
            NewRecord.gameObject.SetActive(true);
            Crown.gameObject.SetActive(false);
            BestScore.gameObject.SetActive(false);
        }
        else
        {
            NewRecord.gameObject.SetActive(false);
            Crown.gameObject.SetActive(true);
            BestScore.gameObject.SetActive(true);
        }

        // Alpha is forced to 0 first, so the fade starts from invisible even if an earlier fade
        // stopped partway.
        Alpha = 0f;
        DOTweenShortcut.DoAlpha(this, 1f, 0.5f).SetEase(Ease.OutSine);
    }

    public void ShowChallengeSucceed(int score)
    {
        // The score is white, followed by the same styled " / target" suffix as the HUD, for
        // example "10 / 10".
        CurrentScore.text = "<color=#ffffff>" + score + "</color>" + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";

        successText.gameObject.SetActive(true);

        failText.gameObject.SetActive(false);

        // The trophy tint matches the score color: white on success, pink on failure.
        trophy.color = ColorExtension.HexToColor("#ffffff");

        trophy.gameObject.SetActive(true);

        BestScore.gameObject.SetActive(false);

        NewRecord.gameObject.SetActive(false);

        Crown.gameObject.SetActive(false);

        Alpha = 0f;

        DOTweenShortcut.DoAlpha(this, 1f, 0.5f).SetEase(Ease.OutSine);
    }

    public void ShowChallengeFailed(int score)
    {
        // Same layout as the success case, but the score is pink and the fail label is shown
        // instead.
        CurrentScore.text = "<color=#ff5d8f>" + score + "</color>" + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";

        successText.gameObject.SetActive(false);

        failText.gameObject.SetActive(true);

        trophy.color = ColorExtension.HexToColor("#ff5d8f");

        trophy.gameObject.SetActive(true);

        BestScore.gameObject.SetActive(false);

        NewRecord.gameObject.SetActive(false);

        Crown.gameObject.SetActive(false);

        Alpha = 0f;

        DOTweenShortcut.DoAlpha(this, 1f, 0.5f).SetEase(Ease.OutSine);
    }

    public void Hide()
    {
        DOTweenShortcut.DoAlpha(this, 0f, 0.5f).SetEase(Ease.OutSine);
    }
}
