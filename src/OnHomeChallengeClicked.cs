/*
 * Opens the challenge panel from home and keeps input blocked for half a second while it shows.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnHomeChallengeClicked : Command
{
    public GameController gameController;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.challengeUI.Show();

        DelayedCaller.DelayedCall(0.5f, () =>
        {
            ui.DisBlock();

        });
    }

}
