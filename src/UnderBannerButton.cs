/*
 * Under-banner button that, on each click, scales up from 0.9 to its current scale, plays the
 * Click sound and invokes OnUnderBannerClicked if a handler is set.
 */
using UnityEngine;
using DG.Tweening;

public class UnderBannerButton : MonoBehaviour
{
    public UnityEngine.UI.Button button;

    public TMPro.TextMeshProUGUI Text;

    public System.Action OnUnderBannerClicked;

    public SoundEffector soundEfffector;
    void Start()
    {
        button.onClick.AddListener(() =>
        {
            this.GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
            soundEfffector.PlaySound("Click", 1f, 1f);

            if (OnUnderBannerClicked != null)
            {
                OnUnderBannerClicked();
            }
        });
    }
}
