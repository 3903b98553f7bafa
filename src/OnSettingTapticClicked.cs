/*
 * Click handler that plays a click sound, flips and saves the player's taptic setting, then
 * refreshes the settings text.
 */
using eDriven.Core.Events;
using GaldaBex.MVC;

public class OnSettingTapticClicked : Command {
    public DataManager dataManager;
    public UI ui;

    public override void Execute(Event evt) {
        GameController.Instance.soundEffector.PlaySound("Click");
        dataManager.playerData.taptic = !dataManager.playerData.taptic;
        dataManager.SaveData();
        ui.settingUI.ResetText();
    }
}
