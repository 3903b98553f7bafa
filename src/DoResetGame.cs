/*
 * Returns each game system to its starting state for a new round, clears the ads-played flag,
 * shows a score of 1 and destroys the Creature objects left in the scene.
 */
using GaldaBex.MVC;
using UnityEngine;

public class DoResetGame : Command {
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public BackGround backGround;
    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;
       
    public override void Execute(eDriven.Core.Events.Event evt) {
        dataManager.playerData.adsPlayed = false;

        gameController.Reset();
        ui.Reset();
        creatureManager.Reset();
        creatureHolder.Reset();
        snapFitCamera.Reset();
        gameController.Reset();        
        ui.playUI.currentScore.text = "1";
        // The theme is reset before the background applies it, so the background gets the theme in
        // its starting state.
        gameController.CurrentTheme.Reset();
        blockHolder.Reset();
        backGround.ApplyTheme(gameController.CurrentTheme);

        backGround.Reset();
        Creature.Scale = dataManager.blockFormatData.defaultCreatureScale;

        // Only active Creature objects are found, so inactive ones are not destroyed here.
        foreach (Creature creature in Object.FindObjectsOfType<Creature>()) {
            Object.Destroy(creature.gameObject);
        }
    }
}
