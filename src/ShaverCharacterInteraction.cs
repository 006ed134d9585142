/*
 * Toggles an adult male character's beard once a second while this object is dragged over his
 * head. CheckReactionConditions claims one qualifying character at a time, and the first drag-over
 * for him starts a self-restarting one-second coroutine. A drag exit or a drop over the same
 * character stops the coroutine and releases the claim.
 */
using System.Collections;
using UnityEngine;

public class ShaverCharacterInteraction : CharacterInteraction
{
    private CharacterProperty characterToReact;
    private IEnumerator changeBeardDelayed = null;
    private bool isWaitingForChangeBeard = false;
    
    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        // Only adult male heads react, and only while no other character is claimed.
        if (character.characterAge == CharacterAge.Adult && character.characterGender == CharacterGender.Male && 
            receiverBodyPart == CharacterBodyPart.Head && characterToReact == null)
        {
            characterToReact = character;

            return true;
        }
        
        return false;
    }

    public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false)
    {
        // The waiting flag keeps repeated drag-over calls from stacking extra loops.
        if (character == characterToReact && isWaitingForChangeBeard == false)
        {
            isWaitingForChangeBeard = true;
            changeBeardDelayed = ChangeBeard();
            StartCoroutine(changeBeardDelayed);
        }
    }

    public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (character == characterToReact)
        {
            StopChangingBeard();
            
            characterToReact = null;
        }
    }

    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (character == characterToReact)
        {
            StopChangingBeard();

            characterToReact = null;
        }
        
        // The drop is always reported as not handled.
        return false;
    }

    private void StopChangingBeard()
    {
        isWaitingForChangeBeard = false;
        
        if (changeBeardDelayed != null)
        {
            StopCoroutine(changeBeardDelayed);
        }
    }

    private IEnumerator ChangeBeard()
    {
        yield return new WaitForSeconds(1f);

        if (characterToReact != null)
        {
            EffectsController.instance.ShowSuccessParticles(Camera.main.WorldToScreenPoint(transform.position));    
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnSuccess);
            characterToReact.appearance.ToggleBeard();
        }
        
        // Stores the new enumerator before starting it, so StopChangingBeard always stops the loop
        // that is currently running.
        changeBeardDelayed = ChangeBeard();
        StartCoroutine(changeBeardDelayed);
    }
}
