/*
 * Event button for eat events; a click toggles its own menu through the base class, then hides the
 * rest and work menus.
 */
using UnityEngine;

public class EatButton : EventButtonObject
{
    public RestButton rest;
    public WorkButton work;
    protected override void Awake()
    {
        Type = GameEventInfo.Type.eat;
        base.Awake();
    }

    public override void Click()
    {
        base.Click();
        if(rest.table != null)
        {
            rest.table.IsHide = true;
        }
        if (work.table != null)
        {
            work.table.IsHide = true;
        }
    }
}
