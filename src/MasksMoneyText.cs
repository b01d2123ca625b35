/*
 * Shows the current mask price, including its daily float.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示口罩价格
/// </summary>
public class MasksMoneyText : MonoBehaviour
{
    public Text text;

    private void Start()
    {
        text = GetComponent<Text>();
        GameInfo.OnMasksMoney += (int value) => Change(value);
        // The daily float changes without raising OnMasksMoney, so the label is also refreshed
        // every morning.
        GameInfo.OnEverday += () => Change(GameInfo.MasksMoney);

        Change(GameInfo.MasksMoney);
    }

    private void Change(int value)
    {
        if (!this)
        {
            return;
        }

        // The argument is unused; the floated price is read from GameInfo.
        text.text = "口罩当前价格: " + GameInfo.GetMasksMoney + " 元";
    }
}
