/*
 * Plays the background animation for each new game event: Start subscribes to GameInfo.OnNewEvent,
 * and each event's background name is fired as an Animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background : MonoBehaviour
{
    public Image image;
    public Animator animator;

    private void Start()
    {
        image = GetComponent<Image>();
        animator = GetComponent<Animator>();
        GameInfo.OnNewEvent += (GameEventInfo value) => Change(value);
    }

    private void Change(GameEventInfo info)
    {
        if(info && image)
        {
            animator.SetTrigger(info.background);
        }
    }
}
