/*
 * Shows money with a change pop-up; the delta is new minus old because GameInfo fires OnMoney
 * before it stores the value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示金钱
/// </summary>
public class MoneyText : ChangeText
{
    protected override void Start()
    {
        base.Start();
        GameInfo.OnMoney += (int value) => Change(value);

        Change(GameInfo.Money);
    }

    protected override void Change(int value)
    {
        if (!this)
        {
            return;
        }

        base.Change(value);

        text.text = value + " 元";
    }

    protected override int GetValue(int value)
    {
        return value - GameInfo.Money;
    }
}
