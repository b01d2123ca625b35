/*
 * Pop-up that shows the running total of changes to a value as a signed, coloured number and then
 * fades it out. Changes that arrive while it is still visible are added to the shown total.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 更改时弹出的提示窗
/// </summary>
public class Change : MonoBehaviour
{
    private Text text;    // 显示+-几

    private int num = 0;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void Update()
    {
        text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - 0.02f);

        if(text.color.a <= 0.0f)
        {
            // Once the pop-up has fully faded, the total is reset so the next change starts a new
            // count instead of adding to the old one.
            num = 0;
        }
    }

    public void Init(int value)
    {
        if(value == 0)
        {
            return;
        }

        num += value;
        if(num > 0){
            text.text = "+" + num;
            // Alpha 1.5 keeps the text fully opaque for about 25 frames of the 0.02 fade, and it
            // is gone after about 75 frames.
            text.color = new Color(0.000f, 0.867f, 0.0862f, 1.5f);
        }
        else if(num < 0)
        {
            text.text = "" + num;
            text.color = new Color(0.698f, 0.234f, 0.016f, 1.5f);
        }
        else
        {
            text.color = new Color(1.000f, 1.000f, 1.000f, 0.0f);
        }
    }
}
