/*
 * Shows a game event's text on the button's child Text label, formatting work events with
 * ToStringWorkEvent and all other types with ToStringEvent.
 */
using UnityEngine;
using UnityEngine.UI;

//动态事件按钮
public class DynamicButton : UnityEngine.MonoBehaviour
{
    public Text text;

    //初始化
    private void Awake()
    {
        text = GetComponentInChildren<Text>();
    }
    //事件设置
    public void OnUpdate(GameEventInfo info)
    {
        if(!this)
        {
            return;
        }
        if(info.type != GameEventInfo.Type.work)
        {
            text.text = info.ToStringEvent();
        }
        else
        {
            text.text = info.ToStringWorkEvent();
        }
    }
}
