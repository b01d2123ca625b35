/*
 * Raises TapEvent on each frame the primary mouse button goes down, creating the event in Awake if
 * unset.
 */
using UnityEngine;
using UnityEngine.Events;

public class TapEventManager : MonoBehaviour
{
    public UnityEvent TapEvent;

    private void Awake()
    {
        if (TapEvent == null)
        {
            TapEvent = new UnityEvent();
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            TapEvent.Invoke();
        }
    }
}
