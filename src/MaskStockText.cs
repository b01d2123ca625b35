/*
 * Shows the mask stock as 口罩库存: N个, at Start and on each OnMasksStock; the early return skips
 * destroyed instances still registered with that event.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示口罩库存
/// </summary>
public class MaskStockText : MonoBehaviour
{
    public Text text;

    private void Start()
    {
        text = GetComponent<Text>();
        GameInfo.OnMasksStock += (int value) => Change(value);

        Change(GameInfo.MasksStock);
    }

    private void Change(int value)
    {
        if (!this)
        {
            return;
        }

        text.text = "口罩库存: " + value + "个";
    }
}
