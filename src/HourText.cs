/*
 * Shows the hour of the current GameInfo.Date at Start and on every OnDate; destroyed instances
 * skip the update because the handler stays subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示小时
/// </summary>
public class HourText : MonoBehaviour
{
    public Text text;               // 显示小时
    private void Start()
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

        text.text = value.Hour.ToString();
    }
}
