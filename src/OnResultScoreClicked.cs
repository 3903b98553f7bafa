/*
 * Opens the leaderboard from the result screen: input is blocked, then the board opens and input
 * unblocks together after 0.3 seconds.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;


public class OnResultScoreClicked : Command
{
    public UI ui;
    public SocialManager socialManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.Block();
        DelayedCaller.DelayedCall(0.3f, socialManager.ShowLeaderBoard);
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }
}
