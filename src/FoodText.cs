/*
 * Shows food in kilograms, with a change pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示食物属性
/// </summary>
public class FoodText : ChangeText
{
    protected override void Start()
    {
        base.Start();
        GameInfo.OnFood += (int value) => Change(value);

        Change(GameInfo.Food);
    }

    protected override void Change(int value)
    {
        if (!this)
        {
            return;
        }

        base.Change(value);

        text.text = value + " kg";
    }

    protected override int GetValue(int value)
    {
        // GameInfo raises OnFood before it stores the new value, so this gives new minus old. The
        // first call from Start gives 0, which shows no pop-up.
        return value - GameInfo.Food;
    }
}
