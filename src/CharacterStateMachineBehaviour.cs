/*
 * Animator state behaviour that runs each time its state is entered. It finds the
 * CharacterProperty above the animator once and keeps it for later entries. It then switches the
 * character's eyes to at most one expression chosen by the flags, plays an optional clip through
 * the game's sound kit and invokes an optional UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class CharacterStateMachineBehaviour : StateMachineBehaviour
{
    public AudioClip onEnterStateClip;
    public UnityEvent onEnterStateEvent;

    public bool showNormalEyes;
    public bool showSmileEyes;
    public bool showSurpriseEyes;

    private CharacterProperty character;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (character == null)
        {
            character = animator.transform.GetComponentInParent<CharacterProperty>();
        }

        // The flags are checked in the order normal, smile, surprise, so only the first set flag
        // wins; if none is set, the eyes are left as they were.
        if(showNormalEyes)
        {
            character.stateController.ShowEyesNormal();
        }
        else if(showSmileEyes)
        {
            character.stateController.ShowEyesSmile();
        }
        else if(showSurpriseEyes)
        {
            character.stateController.ShowEyesSurprise();
        }

        // Play sound effect specified if not at the very start of the game.
        if(onEnterStateClip != null && Time.timeSinceLevelLoad > 2f)
        {
            GameManager.instance.soundKit.PlayClip(onEnterStateClip);
        }

        if(onEnterStateEvent != null)
        {
            onEnterStateEvent.Invoke();
        }
    }
}
