/*
 * Wraps one language option: it stores the GameLanguage it selects, plays a click sound and a
 * short press animation on click, and exposes the image and label colors so the picker can recolor
 * it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class LanguageUIButton : MonoBehaviour
{
    public GameLanguage language;
    public TextMeshProUGUI text;
    public Button button;
    public SoundEffector soundEffector;

    void Start()
    {
        button.onClick.AddListener(delegate
        {
            soundEffector.PlaySound("Click", 1f, 1f);
            
            // From() starts the scale at 0.9 and tweens it back to the current scale over 0.2 s.
            GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
        });
    }

    public Color ButtonColor
    {
        get { return GetComponent<Image>().color; }
        set { GetComponent<Image>().color = value; }
    }

    public Color TextColor
    {
        get { return text.color; }
        set { text.color = value; }
    }
}
