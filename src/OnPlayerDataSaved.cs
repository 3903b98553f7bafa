/*
 * Command bound to the player-data-saved event; its Execute takes no action.
 */
using UnityEngine;
using GaldaBex.MVC;


public class OnPlayerDataSaved : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
    }
}
