/*
 * Event button for rest events; a click toggles its own menu through the base class, then hides
 * the eat and work menus.
 */
using UnityEngine;

public class RestButton : EventButtonObject
{
    public WorkButton work;
    public EatButton eat;
    protected override void Awake()
    {
        Type = GameEventInfo.Type.rest;
        base.Awake();
    }

    public override void Click()
    {
        base.Click();
        if (eat.table != null)
        {
            eat.table.IsHide = true;
        }
        if (work.table != null)
        {
            work.table.IsHide = true;
        }
    }
}
