/*
 * Animator state behaviour: each time its state is entered, it finds the scene object named
 * Background and fires that object's Home trigger, returning the backdrop that Background switched
 * for an event.
 */
using UnityEngine;

/// <summary>
/// 摸鱼状态
/// 什么事都不做，需要立刻回到Idle动画时供动画系统调用
/// </summary>
public class Idle : StateMachineBehaviour
{
    public GameObject background;
    public Animator ator;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        background = GameObject.Find("Background");
        if(background)
        {
            ator = background.GetComponent<Animator>();
        }

        base.OnStateEnter(animator, stateInfo, layerIndex);
        if(ator)
        {
            ator.SetTrigger("Home");
        }
    }
}
