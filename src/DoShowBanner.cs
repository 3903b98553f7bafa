/*
 * Makes room for an ad banner and shows it: the holder's bottom edge is raised 100 units above its
 * anchor while the top edge stays flush, and then the ads manager shows the banner.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoShowBanner : GaldaBex.MVC.Command
{
    // Dependencies
    public ADSManager adsManager;
    public UI ui;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public methods
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.holder.offsetMin = new Vector2(0, 100);
        ui.holder.offsetMax = new Vector2(0, 0);
        adsManager.ShowBanner();
    }
}
