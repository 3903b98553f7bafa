/*
 * Pause panel that adds nothing beyond UIComponent's base start-up.
 */
using UnityEngine;

public class PauseUI : UIComponent
{
    public override void Start()
    {
        base.Start();
    }
}
