/*
 * Toggles a character's hair colour once a second while this object is dragged over that
 * character's head. CheckReactionConditions claims one character at a time, and the first
 * drag-over for that character starts a self-restarting one-second coroutine. A drag exit or a
 * drop over the same character stops the coroutine and releases the claim.
 */
using System.Collections;
using UnityEngine;

public class ChangeHairColorOnDrag : CharacterInteraction
{
    private CharacterProperty characterToReact;
    private IEnumerator changeHairColorDelayed = null;
    private bool isWaitingForChangingHairColor = false;
    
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
        if (character == characterToReact && isWaitingForChangingHairColor == false)
        {
            isWaitingForChangingHairColor = true;
            changeHairColorDelayed = ChangeHairColor();
            StartCoroutine(changeHairColorDelayed);
        }
    }

    public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (character == characterToReact)
        {
            StopChangingHairColor();
            
            characterToReact = null;
        }
    }

    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (character == characterToReact)
        {
            StopChangingHairColor();

            characterToReact = null;
        }
        
        // The drop is always reported as not handled.
        return false;
    }

    private void StopChangingHairColor()
    {
        isWaitingForChangingHairColor = false;
        
        if (changeHairColorDelayed != null)
        {
            StopCoroutine(changeHairColorDelayed);
        }
    }

    private IEnumerator ChangeHairColor()
    {
        yield return new WaitForSeconds(1f);

        if (characterToReact != null)
        {
            EffectsController.instance.ShowSuccessParticles(Camera.main.WorldToScreenPoint(transform.position));    
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnSuccess);
            characterToReact.appearance.ToggleHairColor();
        }
        
        // Stores the new enumerator before starting it, so StopChangingHairColor always stops the
        // loop that is currently running.
        changeHairColorDelayed = ChangeHairColor();
        StartCoroutine(changeHairColorDelayed);
    }
}
