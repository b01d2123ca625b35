/*
 * Event button for work events; a click toggles its own menu through the base class, then hides
 * the rest and eat menus.
 */
using UnityEngine;

public class WorkButton : EventButtonObject
{
    public EatButton eat;
    public RestButton rest;
    protected override void Awake()
    {
        Type = GameEventInfo.Type.work;
        base.Awake();
    }

    public override void Click()
    {
        base.Click();
        if (rest.table != null)
        {
            rest.table.IsHide = true;
        }
        if (eat.table != null)
        {
            eat.table.IsHide = true;
        }
    }
}
