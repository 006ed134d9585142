/*
 * Lets a character eat an item dropped on its face. Any character of a supported age that can eat
 * accepts it. Hovering opens the mouth, and leaving restores the controller's characterState. On
 * drop, the item is made busy and physics-free and moved to the top view layer. It is then tweened
 * toward the mouth while shrinking to zero. When the scale tween ends, the layer, physics and view
 * transform are restored before the item is disposed.
 */
using UnityEngine;
using DG.Tweening;
using ZenraNia;

public class EdibleProperty : CharacterInteraction
{
    public CharacterAge[] supportedAges;

    public override bool shouldCharacterLook
    {
        get { return false; }
        protected set { }
    }

    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (receiverBodyPart == CharacterBodyPart.Face &&
            character.stateController.CheckIfStandOrSit(CharacterState.Eating))
        {
            foreach (var supportedAge in supportedAges)
            {
                if (supportedAge == character.characterAge)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false)
    {
        if (receiverBodyPart == CharacterBodyPart.Face)
        {
            if (!character.stateController.isOpeningMouth)
                character.stateController.SetState(CharacterState.OpeningMouth);
        }
    }

    public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (receiverBodyPart == CharacterBodyPart.Face)
        {
            if (character.stateController.isOpeningMouth)
                character.stateController.SetState(character.stateController.characterState);
        }
    }

    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (receiverBodyPart == CharacterBodyPart.Face)
        {
            // While busy and kinematic with its colliders off, the item cannot be grabbed or
            // knocked around during the eating tween.
            interactable.SetBusy(true);
            
            interactable.interactableRigidbody.useGravity = false;
            interactable.interactableRigidbody.velocity = Vector3.zero;
            interactable.interactableRigidbody.isKinematic = true;
            interactable.surfaceCollider.enabled = false;
            
            interactable.betweenInteractablesTrigger.enabled = false;
            
            interactable.touchDetector.SetActive(false);
            
            Interactable.SetViewLayer(interactable.view, interactable.onTopLayer);
            
            // A fixed offset from the mouth container: 0.2 up and 0.35 toward negative Z.
            var mouthPosition = character.containerMouth.position + new Vector3(0, 0.2f, -0.35f);
            
            character.stateController.SetState(CharacterState.Eating);
            
            interactable.view.transform.DOMove(mouthPosition, 0.5f);
            
            // Disposal is tied to the scale tween's completion, so it runs after 0.5 s; the move
            // tween runs alongside it.
            interactable.view.transform.DOScale(Vector3.zero, 0.5f).OnComplete(DisposeEdible);

            return true;
        }
        return false;
    }

    private void DisposeEdible()
    {
        // The original layer is restored whether or not a disposable exists.
        Interactable.SetViewLayer(interactable.view, interactable.oldLayer);

        // Without a disposable, the item keeps its disabled physics and zero scale. With one,
        // physics, colliders and the view transform are reset before Dispose runs.
        if (interactable.disposable != null)
        {
            interactable.interactableRigidbody.useGravity = true;
            interactable.interactableRigidbody.velocity = Vector3.zero;
            interactable.interactableRigidbody.isKinematic = false;
            interactable.surfaceCollider.enabled = true;

            interactable.betweenInteractablesTrigger.enabled = true;

            interactable.touchDetector.SetActive(true);

            interactable.view.transform.localPosition = Vector3.zero;
            interactable.view.transform.localScale = Vector3.one;

            interactable.disposable.Dispose();
        }
    }
}
