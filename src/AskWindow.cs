/*
 * Shows a game event as a choice dialog: assigning Info reveals the window and fills the text, and
 * confirming runs the event's handler and hides the window again.
 */
using System;
using UnityEngine;

public class AskWindow :WindowObject {
    GameEventInfo info;
    public GameEventInfo Info
    {
        get
        {
            return info;
        }
        set
        {
            info = value;
            IsHide = false;
            // Work events use their own window formatting, and every other type shares one.
            if (info.type != GameEventInfo.Type.work)
            {
                text.text = info.ToStringWindow();
            }
            else
            {
                text.text = info.ToStringWorkWindow();
            }
            
        }
    }
    protected override void Enter() {
        info?.OnEvent();
            IsHide = true;
    }
}
