/*
 * Wipes player progress by replacing the player data with a fresh PlayerData, saving it, and then
 * deleting every ObscuredPrefs key.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

public class DoPlayerDataReset : GaldaBex.MVC.Command
{
    // Dependencies
    public DataManager dataManager;
    public UI ui;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public methods
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        dataManager.playerData = new PlayerData();
        dataManager.SaveData();
        // This runs after SaveData, so any ObscuredPrefs keys written during that save are removed
        // as well.
        ObscuredPrefs.DeleteAll();
    }
}
