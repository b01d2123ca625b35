/*
 * A Button whose left clicks invoke onClick only after half a second of real time, so the wait
 * still holds when Time.timeScale is 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 延迟调用按钮，可以缓冲一下点击音效.
/// </summary>
public class DelayButton : Button
{
    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (eventData.button != UnityEngine.EventSystems.PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
        {
            return;
        }
        StartCoroutine(Click());
    }

    IEnumerator Click()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        onClick.Invoke();
    }
}
