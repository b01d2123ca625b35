/*
 * Base for bars: subclasses subscribe Change and ChangeMax to GameInfo events. Change sets the
 * Slider value and forwards the subclass's GetValue delta to an optional child Change pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进度条
/// </summary>
public abstract class SliderObject : MonoBehaviour
{
    public Slider slide;           
    public Change change;           // 改变时弹出的提示窗
    protected abstract int GetValue(int value);

    protected virtual void Start()
    {
        slide = GetComponentInChildren<Slider>();
        change = GetComponentInChildren<Change>();
    }

    protected void Change(int value)
    {
        slide.value = value;
        if(change)
        {
            change.Init(GetValue(value));
        }
    }

    protected void ChangeMax(int value)
    {
        slide.maxValue = value;
    }
}
