/*
 * Floating message: GameInfo.Prompt sends text here, which is shown across the whole parent and
 * then drifts upward while it fades out.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptText : MonoBehaviour
{
    public Text text;       // 显示信息
    public RectTransform rect;

    private void Start()
    {
        text = GetComponent<Text>();
        rect = GetComponent<RectTransform>();
        GameInfo.OnPrompt += (string value) => Prompt(value);
    }

    private void Update()
    {
        if(text.color.a >= 0.0f)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - 0.01f);
            rect.anchoredPosition += Vector2.up * 2.0f;
        }
    }

    public void Prompt(string s)
    {
        rect.anchoredPosition = Vector3.zero;
        text.text = s;
        // Alpha starts at 1.3, so with the 0.01 fade it stays fully opaque for about 30 frames and
        // keeps rising for about 130.
        text.color = new Color(text.color.r, text.color.g, text.color.b, 1.3f);
        rect.anchorMin = new Vector2(0.0f, 0.0f);
        rect.anchorMax = new Vector2(1.0f, 1.0f);
        rect.pivot = new Vector2(0.5f, 0.5f);
    }
}
