/*
 * Toggles a character's skin colour once a second while this object is dragged over that
 * character's head. CheckReactionConditions claims one character at a time, and the first
 * drag-over for that character starts a self-restarting one-second coroutine. A drag exit or a
 * drop over the same character stops the coroutine and releases the claim.
 */
using System.Collections;
using UnityEngine;

public class SunscreenCharacterInteraction : CharacterInteraction
{
    private CharacterProperty characterToReact;
    private IEnumerator changeSkinColorDelayed = null;
    private bool isWaitingForChangeSkinColor = false;
    
    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        // Only the head reacts, and a second character is refused while one is already claimed.
        if (receiverBodyPart == CharacterBodyPart.Head && characterToReact == null)
        {
            characterToReact = character;

            return true;
        }
        
        return false;
    }

    public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false)
    {
        // The waiting flag keeps repeated drag-over calls from stacking extra loops.
        if (character == characterToReact && isWaitingForChangeSkinColor == false)
        {
            isWaitingForChangeSkinColor = true;
            changeSkinColorDelayed = ChangeSkinColor();
            StartCoroutine(changeSkinColorDelayed);
        }
    }

    public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (character == characterToReact)
        {
            StopChangingSkinColor();
            
            characterToReact = null;
        }
    }

    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (character == characterToReact)
        {
            StopChangingSkinColor();

            characterToReact = null;
        }
        
        // The drop is always reported as not handled.
        return false;
    }

    private void StopChangingSkinColor()
    {
        isWaitingForChangeSkinColor = false;
        
        if (changeSkinColorDelayed != null)
        {
            StopCoroutine(changeSkinColorDelayed);
        }
    }

    private IEnumerator ChangeSkinColor()
    {
        yield return new WaitForSeconds(1f);

        if (characterToReact != null)
        {
            EffectsController.instance.ShowSuccessParticles(Camera.main.WorldToScreenPoint(transform.position));    
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnSuccess);
            characterToReact.appearance.ToggleSkinColor();
        }
        
        // Stores the new enumerator before starting it, so StopChangingSkinColor always stops the
        // loop that is currently running.
        changeSkinColorDelayed = ChangeSkinColor();
        StartCoroutine(changeSkinColorDelayed);
    }
}
