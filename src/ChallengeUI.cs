/*
 * Challenge selection screen that binds each tile to the challenge data at the same index, shows a
 * progress bar and count, and unlocks tiles in order. ResetText, called from Show, recomputes
 * every tile's look from the player's completion flags, so progress appears the next time the
 * screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using eDriven.Core.Events;
using GaldaBex.MVC;

public class ChallengeUI : UIComponent {
    public const string ON_CHALLENGE_CLOSE_CLICKED = "OnChallengeCloseClicked";

    public TextMeshProUGUI challengeText;
    public TextMeshProUGUI progressText;
    public ChallengeButton[] challengeButtons;
    public Image[] challengeProgress;
    public CloseButton closeButton;

    public override void Start()
    {
		closeButton.button.onClick.AddListener(() => {
			DispatchEvent(new GamePlayEvent(ON_CHALLENGE_CLOSE_CLICKED));
		});

        for (int i = 0; i < challengeButtons.Length; i++)
        {
            challengeButtons[i].MakeUncleared();
            // Matched by index, so challengeDatas needs at least as many entries as there are
            // buttons.
            challengeButtons[i].gamePlayData = dataManager.challengeDatas[i];
            // Two-digit label: i = 0 gives "01" and i = 9 gives "10".
            challengeButtons[i].number.text = i + 1 >= 10 ? (i + 1).ToString() : "0" + (i + 1);
        }
    }

    public override void ResetText()
    {
        challengeText.text = dataManager.gameTextData.Challenge.Text;
        // For example, a score of 3 with 20 challenges reads "- 3/20 -" with the 3 in purple.
        progressText.text = "- <color=#bc85ff>" + dataManager.playerData.ChallengeScore + "</color>/" + dataManager.challengeDatas.Length + " -";

        for (int i = 0; i < challengeProgress.Length; i++)
        {
            // The first ChallengeScore segments are lit purple. With a score of 3, segments 0 to 2
            // are lit and the rest are grey.
            if (i < dataManager.playerData.ChallengeScore)
            {
                challengeProgress[i].color = new Color(188.0f / 255.0f, 133.0f / 255.0f, 255.0f / 255.0f);
            } else
            {
                challengeProgress[i].color = new Color(86.0f / 255.0f, 86.0f / 255.0f, 86.0f / 255.0f);
            }
        }

        for (int i = 0; i < challengeButtons.Length; i++)
        {
            if (dataManager.playerData.challengeCompleted[i])
            {
                challengeButtons[i].MakeCleared();
            } else
            {
                // An incomplete challenge stays locked unless it is the first one or the one
                // before it is complete. A challenge therefore opens once its predecessor is done.
                challengeButtons[i].MakeLocked();
                if (i == 0) challengeButtons[i].MakeUncleared();
                if (i > 0 && dataManager.playerData.challengeCompleted[i-1] == true) challengeButtons[i].MakeUncleared();
            }
        }
    }

    public void Show()
    {
        ResetText();
        GetComponent<RectTransform>().DOLocalMoveY(600, 0);
        this.DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
        GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
        this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
    }
}
