/*
 * Shows the role's description text, refreshing it on every visibility change and sizing the panel
 * to 250 units plus the text's preferred height.
 */
using UnityEngine;

public class RoleWindow :WindowObject {
    protected override void Awake()
    {
        base.Awake();
        OnIsHide += () => { UpdateText(); };
    }
    public void UpdateText()
    {
        if (!IsHide)
        {
            text.text = GameInfo.Role.text;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 250 + text.preferredHeight);
        }
        
    }
}
