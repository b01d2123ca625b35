/*
 * Health bar that follows OnHealth and OnHealthMax; the pop-up delta is the new value minus the
 * stored health, because GameInfo fires OnHealth before storing.
 */
using UnityEngine;

/// <summary>
/// 健康值进度条，滚动条
/// </summary>
public class HealthSlider : SliderObject
{
    protected override void Start()
    {
        base.Start();
        GameInfo.OnHealth += (int value) => Change(value);
        GameInfo.OnHealthMax += (int value) => ChangeMax(value);

        Change(GameInfo.Health);
        ChangeMax(GameInfo.HealthMax);
    }

    protected override int GetValue(int value)
    {
        return value - GameInfo.Health;
    }
}
