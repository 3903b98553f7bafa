/*
 * Removes the ad banner: the UI holder's offsets are zeroed so it fills its parent again, undoing
 * the 100-unit bottom inset that DoShowBanner sets, and then the banner is destroyed.
 */
using UnityEngine;
using GaldaBex.MVC;
using GaldaBex.Utils;

public class DoHideBanner : GaldaBex.MVC.Command
{
    // Dependencies
    public ADSManager adsManager;
    public UI ui;

    //////////////////////////////////////////////////////////////////////////////////////////////
    // Public methods
    //////////////////////////////////////////////////////////////////////////////////////////////
    public override void Execute(eDriven.Core.Events.Event evt)
    {
        ui.holder.offsetMin = new Vector2(0, 0);
        ui.holder.offsetMax = new Vector2(0, 0);
        adsManager.DestoryBanner();
    }
}
