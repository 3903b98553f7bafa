/*
 * In-game HUD showing the current score, the best score with its crown, and a LifeIndicator. Show
 * decides from the play mode whether the best score is visible, resets the score to 1 and fades
 * in. SetScore pops the score text and, in any mode other than Normal, adds the challenge target
 * in smaller styled text.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using GaldaBex.Utils;

public class PlayUI : UIComponent
{
    public TextMeshProUGUI currentScore;
    public Image crown;
    public TextMeshProUGUI bestScore;
    public LifeIndicator lifeIndicator;

    public override void Start()
    {
        // Best score and crown start hidden until Show or ShowBestScore turns them on.
        HideBestScore();
    }

    public void Show()
    {
        // Only Normal mode shows the best score and crown, and every other mode hides them.
        if (GameController.Instance.dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Normal)
        {
            bestScore.gameObject.SetActive(true);
            crown.gameObject.SetActive(true);
        }
        else
        {
            bestScore.gameObject.SetActive(false);
            crown.gameObject.SetActive(false);
        }

        SetScore(1);

        // Tweens the inherited Alpha property through a getter and setter pair: 0.5 s in here, 0.3
        // s out in Hide.
        DOTween.To(() => this.Alpha, x => this.Alpha = x, 1f, 0.5f);
    }

    public void Hide()
    {
        DOTween.To(() => this.Alpha, x => this.Alpha = x, 0f, 0.3f);
    }

    public void ShowBestScore()
    {
        crown.gameObject.SetActive(true);
        bestScore.gameObject.SetActive(true);
    }

    public void HideBestScore()
    {
        crown.gameObject.SetActive(false);
        bestScore.gameObject.SetActive(false);
    }

    public void SetScore(int score)
    {
        // Snapping to 1.2 and tweening back to 1 over 0.2 s gives a pop on every score change.
        currentScore.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        currentScore.rectTransform.DOScale(1f, 0.2f).SetEase(Ease.OutSine);

        if (dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Normal)
        {
            currentScore.text = score.ToString();
        }
        else
        {
            // For example, score 3 with challengeScore 10 shows "3" followed by a larger bold " /
            // 10" in the JosefinSans font with wider letter spacing.
            currentScore.text = score + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>" + dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
        }
    }
}
