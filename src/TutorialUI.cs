/*
 * Tutorial overlay with two independent parts, a make-bigger-planet caption and a tap-guide
 * animation, each faded on its own. The panel's overall Alpha is raised by ShowMakeBiggerPlanet
 * and lowered by Hide. Start hides everything, so later Show calls fade in from zero.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TutorialUI : UIComponent
{
    public TMPro.TextMeshProUGUI makeBiggerPlanet;

    public CanvasGroup tapGuideCanvasGroup;

    public Animator tapGuideAnimator;

    public override void Start()
    {
        makeBiggerPlanet.DOFade(0f, 0f);
        tapGuideCanvasGroup.alpha = 0f;
        Alpha = 0f;
    }

    public override void ResetText()
    {
        makeBiggerPlanet.text = dataManager.gameTextData.MakeBiggerPlanet.Text;
    }

    public void ShowMakeBiggerPlanet()
    {
        ResetText();
        makeBiggerPlanet.DOFade(1f, 0f);
        DOTweenShortcut.DoAlpha(this, 1f, 1f).SetEase(Ease.Linear);
    }

    public void HideMakeBiggerPlanet()
    {
        makeBiggerPlanet.DOFade(0f, 0.5f);
    }

    public void ShowTapGuide()
    {
        tapGuideCanvasGroup.DOFade(1f, 0.3f);
    }

    public void PlayTapGuide(bool loop)
    {
        // Animator speed is the inverse of the game speed, so gameSpeed 2 plays the guide at 0.5,
        // and each call restarts the clip from time 0.
        tapGuideAnimator.speed = 1f / GameController.Instance.gameSpeed;
        if (loop)
        {
            tapGuideAnimator.Play("TapGuideLoop", 0, 0f);
        }
        else
        {
            tapGuideAnimator.Play("TapGuide", 0, 0f);
        }
    }

    public void StopTapGuide()
    {
        // Zero speed plus a restart at time 0 freezes the guide on the first frame of the
        // non-looping clip.
        tapGuideAnimator.speed = 0f;
        tapGuideAnimator.Play("TapGuide", 0, 0f);
    }

    public void HideTapGuide()
    {
        tapGuideCanvasGroup.DOFade(0f, 0.3f);
    }

    public void Hide()
    {
        DOTweenShortcut.DoAlpha(this, 0f, 0.5f).SetEase(Ease.Linear);
    }
}
