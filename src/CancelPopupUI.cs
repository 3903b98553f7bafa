/*
 * Shows a modal message with confirm and cancel buttons that slides in from above while fading.
 * Callers set OnConfirmClicked and OnCancelClicked, then call Show with the message. Cancel hides
 * the popup itself, while confirm leaves hiding to the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class CancelPopupUI : UIComponent {
    public TextMeshProUGUI Text;
    public UITextButton ConfirmButton;
    public UITextButton CancelButton;

    public Action OnConfirmClicked;
    public Action OnCancelClicked;

    public override void Start()
    {
        base.Start();

        ConfirmButton.button.onClick.AddListener(() =>
        {
            if(OnConfirmClicked != null) OnConfirmClicked();
        });

        CancelButton.button.onClick.AddListener(() =>
        {
            // Cancel closes the popup before notifying. The confirm listener above has no Hide, so
            // its handler must close the popup.
            Hide();
            if (OnCancelClicked != null) OnCancelClicked();
        });
    }

    public override void ResetText()
    {
        ConfirmButton.text.text = dataManager.gameTextData.Confirm.Text.ToUpper();
        CancelButton.text.text = dataManager.gameTextData.Cancel.Text.ToUpper();
    }

    public void Show(string text)
    {
        Text.text = text;

        ResetText();
        // Duration 0 snaps the panel to Y 600 at once, so every Show slides in from the same start
        // point.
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
