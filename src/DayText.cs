/*
 * Shows the current day as 第N天 at Start and on every OnDate. Change returns early once this
 * component is destroyed, because the handler is never unsubscribed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示第几天
/// </summary>
public class DayText : MonoBehaviour
{
    private Text text;           

    protected void Start()
    {
        text = GetComponent<Text>();  
        GameInfo.OnDate += (Date value) => Change(value);

        Change(GameInfo.Date);
    }

    private void Change(Date value)
    {
        if(!this)
        {
            return;
        }

        text.text = "第" + value.Day + "天";
    }
}
