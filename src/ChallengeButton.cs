/*
 * One numbered tile on the challenge grid, shown as locked, cleared or uncleared. When it is not
 * locked, a click starts the game with its gamePlayData. ChallengeUI assigns that data and picks
 * the tile's look.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using GaldaBex.MVC;

public class ChallengeButton : MonoBehaviour {
    public Button button;
    public Image trophy;
    public Image locked;
    public Image background;
    public TextMeshProUGUI number;

    /// <summary>
    /// Kept out of Unity serialization, so the value exists only once it is assigned at runtime.
    /// </summary>
    [System.NonSerialized]
    public GamePlayData gamePlayData;
	
    private void Start()
    {
        button.onClick.AddListener(() =>
        {
            // The lock icon's active state serves as the lock flag: MakeLocked turns it on and the
            // other two looks turn it off.
            if (locked.gameObject.activeSelf) return;
            GameController.Instance.ui.Block();

            GameController.Instance.soundEffector.PlaySound("Click", 1, 1);
            // From() plays the scale from 0.9 back up to the current scale, giving a press pulse.
            GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
            CommandManager.DispatchEvent(new GamePlayEvent("DoStartGame", gamePlayData));
        });
    }

    public void MakeLocked()
    {
        locked.gameObject.SetActive(true);

        trophy.gameObject.SetActive(false);

        number.color = Color.white;
        background.color = ColorExtension.HexToColor("#292929");
    }

    public void MakeCleared()
    {
        locked.gameObject.SetActive(false);

        trophy.gameObject.SetActive(true);

        number.color = Color.white;
        trophy.color = Color.white;
        background.color = new Color(180.0f / 255.0f, 138.0f / 255.0f, 248.0f / 255.0f);
    }

    public void MakeUncleared()
    {
        locked.gameObject.SetActive(false);

        trophy.gameObject.SetActive(true);

        number.color = new Color(86.0f / 255.0f, 86.0f / 255.0f, 86.0f / 255.0f);
        trophy.color = new Color(86.0f / 255.0f, 86.0f / 255.0f, 86.0f / 255.0f);
        background.color = Color.white;
    }
}
