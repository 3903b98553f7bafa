/*
 * Closes the challenge panel with input blocked while it hides; after half a second, home updates
 * resume and input is unblocked.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnChallengeCloseClicked : Command
{
    public GameController gameController;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        ui.challengeUI.Hide();

        DelayedCaller.DelayedCall(0.5f, () =>
        {
            ui.homeUI.updateEnabled = true;
            ui.DisBlock();
        });
    }
}
