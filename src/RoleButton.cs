/*
 * Labels the button with the current role's name on Start and, when clicked, unhides the assigned
 * window, ignoring clicks once the component is destroyed.
 */
using UnityEngine.UI;

public class RoleButton : UnityEngine.MonoBehaviour
{
    private Button button;
    private Text text;
    public WindowObject window;
    private void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(() => { Click(); });
        text = GetComponentInChildren<Text>();
        text.text = GameInfo.Role.name;
    }

    public void Click()
    {
        if(!this)
        {
            return;
        }
        window.IsHide = false;
    }

}
