/*
 * Base for numeric labels with a change pop-up: subclasses subscribe to a GameInfo event, and
 * Change passes the delta from GetValue to the child Change pop-up before the subclass updates the
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 属性更改时，提示窗
/// </summary>
public abstract class ChangeText : MonoBehaviour
{
    public Text text;
    public GameObject ChangePrefab;
    public Change change;
    protected abstract int GetValue(int value);

    protected virtual void Start()
    {
        text = GetComponent<Text>();
        change = GetComponentInChildren<Change>();
    }

    protected virtual void Change(int value)
    {
        if(change)
        {
            change.Init(GetValue(value));
        }
    }
}
