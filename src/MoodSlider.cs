/*
 * Mood bar that follows OnMood and OnMoodMax; the pop-up delta is the new value minus the stored
 * mood, because GameInfo fires OnMood before storing.
 */
using UnityEngine;

/// <summary>
/// 情绪值
/// </summary>
public class MoodSlider : SliderObject
{
    protected override void Start()
    {
        base.Start();
        GameInfo.OnMood += (int value) => Change(value);
        GameInfo.OnMoodMax += (int value) => ChangeMax(value);

        Change(GameInfo.Mood);
        ChangeMax(GameInfo.MoodMax);
    }

    protected override int GetValue(int value)
    {
        return value - GameInfo.Mood;
    }
}
