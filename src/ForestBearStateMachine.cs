/*
 * Animator state behaviour that, on entering a state it is attached to, finds the ForestBear two
 * parents above the animator and reports the bear state that matches the name of the next state on
 * layer 0.
 */
using UnityEngine;

/// <summary>
/// When a state enters calls to the forest bear for setting up its animation.
/// </summary>
public class ForestBearStateMachine : StateMachineBehaviour
{
    private ForestBear forestBear;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(forestBear == null)
        {
            // The lookup runs once and is then cached. If the bear is not exactly two parents up,
            // this field stays null.
            forestBear = animator.transform.parent.parent.GetComponent<ForestBear>();
        }

        // The name checks run in order and stop at the first match. When no transition is pending
        // or no name matches, no bear state is set.
        if(animator.GetNextAnimatorStateInfo(0).IsName("Sleeping"))
        {
            forestBear.SetBearState(ForestBearState.Sleeping);
            return;
        }
        if (animator.GetNextAnimatorStateInfo(0).IsName("Stretch"))
        {
            forestBear.SetBearState(ForestBearState.Stretching);
            return;
        }
        if (animator.GetNextAnimatorStateInfo(0).IsName("Look Around"))
        {
            forestBear.SetBearState(ForestBearState.LookingAround);
            return;
        }
        if (animator.GetNextAnimatorStateInfo(0).IsName("Open Mouth"))
        {
            forestBear.SetBearState(ForestBearState.OpeningMouth);
            return;
        }
        if (animator.GetNextAnimatorStateInfo(0).IsName("Eating"))
        {
            forestBear.SetBearState(ForestBearState.Eating);
            return;
        }
        if (animator.GetNextAnimatorStateInfo(0).IsName("Close Mouth"))
        {
            forestBear.SetBearState(ForestBearState.ClosingMouth);
            return;
        }
    }
}
