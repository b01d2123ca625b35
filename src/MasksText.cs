/*
 * Shows the mask count with a change pop-up; the delta is new minus old because GameInfo fires
 * OnMasks before it stores the value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示口罩属性
/// </summary>
public class MasksText : ChangeText
{
    protected override void Start()
    {
        base.Start();
        GameInfo.OnMasks += (int value) => Change(value);

        Change(GameInfo.Masks);
    }

    protected override void Change(int value)
    {
        if (!this)
        {
            return;
        }

        base.Change(value);

        text.text = value + " 个";
    }

    protected override int GetValue(int value)
    {
        return value - GameInfo.Masks;
    }
}
