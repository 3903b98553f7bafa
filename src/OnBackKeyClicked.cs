using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class OnBackKeyClicked : GaldaBex.MVC.Command
{
    public GameController gameController;
    public SoundEffector soundEffector;
    public UI ui;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public methods
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        if(ui.IsBlocked) return;
        
        if(ui.confirmPopupUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click", 1, 1);
            ui.popupDimming.Hide();
            ui.confirmPopupUI.Hide();

            if(ui.confirmPopupUI.OnConfirmClicked != null)
                ui.confirmPopupUI.OnConfirmClicked();

            return;
        }

        if(ui.cancelPopupUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click", 1, 1);
            ui.popupDimming.Hide();
            ui.cancelPopupUI.Hide();

            if(ui.cancelPopupUI.OnCancelClicked != null)
                ui.cancelPopupUI.OnCancelClicked();

            return;
        }

        if(ui.languageUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click", 1, 1);
            CommandManager.DispatchEvent(new GamePlayEvent("OnLanguageCloseClicked"));
            return;
        }

        if(ui.settingUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click", 1, 1);
            CommandManager.DispatchEvent(new GamePlayEvent("OnSettingCloseClicked"));
            return;
        }

        if(ui.challengeUI.Alpha == 1)
        {
            soundEffector.PlaySound("Click", 1, 1);
            CommandManager.DispatchEvent(new GamePlayEvent("OnChallengeCloseClicked"));
            return;
        }

        if(gameController.CurrentPhase == GamePhase.Home)
        {
            Debug.Log("####################OnReturnButtonClicked");
#if UNITY_EDITOR
            if(EditorUtility.DisplayDialog("App close", "Close App?", "Quit", "Cancel"))
                Application.Quit();
#else
            using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jc.CallStatic("onReturnButtonClicked");
            }
#endif
        }
        else
        {
            if(gameController.IsPaused)
            {
                gameController.ui.pauseUI.Alpha = 0;
                gameController.Resume();
                return;
            }
            else
            {
                if( gameController.CurrentPhase == GamePhase.Inserting || 
                    gameController.CurrentPhase == GamePhase.Failed    || 
                    gameController.CurrentPhase == GamePhase.Moving    || 
                    gameController.CurrentPhase == GamePhase.Waiting   ||
                    gameController.CurrentPhase == GamePhase.Starting  ||
                    gameController.CurrentPhase == GamePhase.Tutorial)
                {
                    ui.pauseUI.Alpha = 1;
                    gameController.Pause();
                    return;
                }
            }
        }
    }
}
