/*
 * Hunger bar that follows OnHunger and OnHungerMax; the pop-up delta is the new value minus the
 * stored hunger, because GameInfo fires OnHunger before storing.
 */
using UnityEngine;

/// <summary>
/// 食物进度条，滚动条
/// </summary>
public class HungerSlider : SliderObject
{
    protected override void Start()
    {
        base.Start();
        GameInfo.OnHunger += (int value) => Change(value);
        GameInfo.OnHungerMax += (int value) => ChangeMax(value);

        Change(GameInfo.Hunger);
        ChangeMax(GameInfo.HungerMax);
    }

    protected override int GetValue(int value)
    {
        return value - GameInfo.Hunger;
    }
}
