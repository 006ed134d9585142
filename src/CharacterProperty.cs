/*
 * Tracks which location and captor a character belongs to, which wearable sits in each hand, head
 * and face slot, and whether the character is parked in the selection bar. Dropping a wearable
 * goes through OnDropInteractable, which fills a slot and hands the item a container transform.
 * Dragging a limb goes through OnExtremityDrag, which either releases the character from its
 * captor, pulls out the held item, or passes the touch to the character root.
 * SetCharacterInSelectionBar saves the local pose and parks the character under its selection
 * button, while RestoreCharacterFromDock puts it back with that pose and recaptures it if a captor
 * is still recorded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterProperty : InteractableProperty
{
    // CHARACTER AGE
    public CharacterAge characterAge;
    // CHARACTER GENDER
    public CharacterGender characterGender;


    // CHARACTER MAIN CONTAINERS
    [Header("Containers")]
    public Transform containerHip;
    public Transform containerBody;
    public Transform containerArmUpL;
    public Transform containerArmDwL;
    public Transform containerHandL;
    public Transform containerArmUpR;
    public Transform containerArmDwR;
    public Transform containerHandR;
    public Transform containerEyesNormal;
    public Transform containerEyesSmile;
    public Transform containerEyesSuprise;
    public Transform containerHair;
    public Transform containerHead;
    public Transform containerMouth;
    public Transform containerBeard;
    public Transform containerLegUpL;
    public Transform containerLegDwL;
    public Transform containerFootL;
    public Transform containerLegUpR;
    public Transform containerLegDwR;
    public Transform containerFootR;

    // MAIN VIEW GROUP
    public Transform view { get; private set; }
    // STATE CONTROLLER
    public CharacterStateController stateController { get; private set; }
    // OUTFIT CONTROLLER
    public CharacterOutfit outfit { get; private set; }
    // APPEARANCE CONTROLLER
    public CharacterAppearance appearance { get; private set; }

    // CHARACTER CAPTOR
    [Header("Character Captor")]
    [Space(12)]
    public CharacterCaptor characterCaptor;

    // CHARACTER LOCATION
    [Header("Character location")]
    [Space(12)]
    public LocationController characterLocation;


    // TRANSFORM CONDITION IF CHARACTER IS IN THE CHARACTER DOCK
    public bool isCharacterInDock { get; private set; }
    /// <summary>
    /// Must be set before SetCharacterInSelectionBar, which parents the character under this
    /// button's view.
    /// </summary>
    [HideInInspector]
    public CharacterSelectionButton selectionButton;


    // EXTREMITIES DETECTOR
    [Header("Extremities Touch Detectors")]
    [Space(12)]
    public Collider[] touchDetectors = new Collider[5];

    /// <summary>
    /// Local pose saved by SaveCharacterTransformValues and reapplied when leaving the dock; the
    /// defaults are a zero offset, no rotation and unit scale.
    /// </summary>
    private Vector3 characterPosition = Vector3.zero;
    private Vector3 characterRotation = Vector3.zero;
    private Vector3 characterScale = Vector3.one;



    // SET CHARACTER CAPTOR
    public void SetCaptor(CharacterCaptor newCharacterCaptor)
    {
        // Only stores the reference. CharacterCaptor calls this on capture and passes null on
        // release, and a non-null value sends drags and drops on this character down the captured
        // path.
        characterCaptor = newCharacterCaptor;
    }
    // GET BACK CHARACTER FROM CHARACTER DOCK 
    public void RestoreCharacterFromDock()
    {
        // Touch detectors are re-enabled in both branches. When docked, the character returns
        // under characterLocation with its saved local pose; if a captor is still recorded, it is
        // recaptured silently, which parents it to the captor and turns touch off again. Otherwise
        // the current state is applied again.
        SetTouchDetectorsState(true);
        if (isCharacterInDock)
        {
            interactable.transform.SetParent(characterLocation.transform);
            interactable.transform.localPosition = characterPosition;
            interactable.transform.localRotation = Quaternion.Euler(characterRotation);
            interactable.transform.localScale = characterScale;
            interactable.surfaceCollider.enabled = true;
            interactable.betweenInteractablesCollider.enabled = true;
            interactable.interactableRigidbody.useGravity = true;

            // IF IT IS IN A CAPTURED POINT, CAPTURE IT
            if (characterCaptor != null)
            {
                // SEND TO THE CAPTOR
                // ASSIGN INTERACTABLE
                characterCaptor.CaptureCharacter(interactable, false);
            }
            else
            {
                // SET IN THE LOCATION STATE
                interactable.character.stateController.SetState(interactable.character.stateController.characterState);
            }
            isCharacterInDock = false;
        }
        else
        {
            // SET IN THE LOCATION STATE
            interactable.character.stateController.SetState(interactable.character.stateController.characterState);
        }
    }
    // SAVE THE TRANSFORM OF CHARACTERS
    public void SaveCharacterTransformValues()
    {
        // Saves the pose relative to the current parent, so it must run before reparenting to the
        // selection bar; rotation is stored as Euler angles and rebuilt with Quaternion.Euler on
        // restore.
        characterPosition = interactable.transform.localPosition;
        characterRotation = interactable.transform.localRotation.eulerAngles;
        characterScale = interactable.transform.localScale;
    }
    // SET A NEW LOCATION CONTROLLER
    public void MoveToNewLocation(LocationController newLocation)
    {
        // RELEASE IF IT IS CAPTURED IN A CAPTOR
        if (characterCaptor != null)
        {
            // Releases first, so the character is back under the current scene location and no
            // longer tied to a captor before membership changes.
            characterCaptor.ReleaseCapturedCharacter();
        }

        // RESET LAST LOCATATION
        if (characterLocation != newLocation)
        {
            // OnCharacterLeft clears characterLocation and OnCharacterJoined parents the character
            // to the new location; when the location is unchanged neither runs, and only the
            // release above happens.
            if (characterLocation != null)
            {
                // REMOVE FROM LAST LOCATION
                characterLocation.OnCharacterLeft(this);
            }
            // ADD TO NEW LOCATION
            newLocation.OnCharacterJoined(this);
        }
        // SET NEW LOCATION CONTROLLER
        characterLocation = newLocation;
    }



    // CHARACTER DRAG&DROP
    public bool OnDropInteractable(Interactable interactable, CharacterBodyPart bodyPart)
    {
        // IF IT IS NOT USABLE FOR THE CHARACTERS
        if (!interactable.wearable)
        {
            // Non-wearables are rejected outright, so the caller can treat false as a refused
            // drop.
            return false;
        }

        // IF THERE IS A CAPTOR WE NEED TO CHECK SOME RESTRICTIONS
        if (characterCaptor != null)
        {

            // While captured, arm drops are refused if the captor disallows grabbing, and even
            // when it allows grabbing an occupied hand cannot be swapped; head and face slots swap
            // normally.
            if (!characterCaptor.allowGrabInteractables)
            {
                // IF WE DONT WANT TO LET HOLD/CHANGE/SWAP INTERACTABLES WHEN THE CHARACTER IS CAPTURED     
                if (bodyPart == CharacterBodyPart.LeftArm || bodyPart == CharacterBodyPart.RightArm)
                {
                    return false;
                }
            }

            // CHECK IF THE EXTREMITIES ARE FREE OF HOLDINGS
            if ((bodyPart == CharacterBodyPart.LeftArm && leftHandInteractable != null) ||
                (bodyPart == CharacterBodyPart.RightArm && rightHandInteractable != null))
            {
                return false;
            }
        }




        // SET CHILD ITEM
        Transform newCharacterItemParent = null;
        switch (bodyPart)
        {
            case CharacterBodyPart.LeftArm:
                {
                    // Outside a captor, an item already in the slot is released with
                    // ReleaseFromWearing(true) before the new one takes its place.
                    if (leftHandInteractable != null)
                    {
                        leftHandInteractable.ReleaseFromWearing(true);
                    }
                    newCharacterItemParent = containerHandL;
                    leftHandInteractable = interactable.wearable;
                }
                break;
            case CharacterBodyPart.RightArm:
                {
                    if (rightHandInteractable != null)
                    {
                        rightHandInteractable.ReleaseFromWearing(true);
                    }
                    newCharacterItemParent = containerHandR;
                    rightHandInteractable = interactable.wearable;
                }
                break;
            case CharacterBodyPart.Head:
                {
                    if (headInteractable != null)
                    {
                        headInteractable.ReleaseFromWearing(true);
                    }
                    newCharacterItemParent = containerHead;
                    headInteractable = interactable.wearable;
                }
                break;
            case CharacterBodyPart.Face:
                {
                    if (faceInteractable != null)
                    {
                        faceInteractable.ReleaseFromWearing(true);
                    }
                    // Face items share the head container with head items but keep their own slot.
                    newCharacterItemParent = containerHead;
                    faceInteractable = interactable.wearable;
                }
                break;
            // Any other body part records no slot and passes a null parent to OnWearing, yet the
            // drop still returns true.
            default:
                break;
        }
        interactable.wearable.OnWearing(this, newCharacterItemParent, bodyPart);
        return true;
    }
    /// <summary>
    /// Clears the slot for the given part so it reads as free to OnDropInteractable and
    /// OnExtremityDrag; None changes nothing.
    /// </summary>
    public void OnReleasedWearable(CharacterBodyPart bodyPart)
    {
        switch (bodyPart)
        {
            case CharacterBodyPart.LeftArm:
                leftHandInteractable = null;
                break;
            case CharacterBodyPart.RightArm:
                rightHandInteractable = null;
                break;
            case CharacterBodyPart.Head:
                headInteractable = null;
                break;
            case CharacterBodyPart.Face:
                faceInteractable = null;
                break;
            case CharacterBodyPart.None:
                break;
        }
    }


    // CAPTOR WORK
    public WearableProperty leftHandInteractable { get; private set; }
    public WearableProperty rightHandInteractable { get; private set; }
    public WearableProperty headInteractable { get; private set; }
    public WearableProperty faceInteractable { get; private set; }

    public void OnExtremityDrag(CharacterBodyPart bodyPart, PointerEventData eventData)
    {
        // IF IT IS CAPTURED, ONLY RELEASE THE CHARACTER FROM THE CAPTOR
        if (characterCaptor != null)
        {
            // Captured characters are only released, with the touch handed over so the drag
            // continues on the character itself.
            characterCaptor.ReleaseCapturedCharacter(eventData);
            return;
        }

        // CHECK IF THERE IS AN INTERACTABLE IN THE EXTREMITIE
        WearableProperty characterHeldInteractable = null;
        // Picks the item worn on the dragged part: dragging the left arm while
        // leftHandInteractable is set selects it, while dragging a part with an empty slot leaves
        // the result null.
        if (bodyPart == CharacterBodyPart.LeftArm && leftHandInteractable != null)
        {
            characterHeldInteractable = leftHandInteractable;
        }
        else if (bodyPart == CharacterBodyPart.RightArm && rightHandInteractable != null)
        {
            characterHeldInteractable = rightHandInteractable;
        }
        else if (bodyPart == CharacterBodyPart.Head && headInteractable != null)
        {
            characterHeldInteractable = headInteractable;
        }
        else if (bodyPart == CharacterBodyPart.Face && faceInteractable != null)
        {
            characterHeldInteractable = faceInteractable;
        }


        // IF IT HAS AN INTERACTABLE IN THE EXTREMITIES RELEASE THE ITEM THAT CHARACTER IS HOLDING
        if (characterHeldInteractable != null)
        {
            // The item is released with false, where the swap path uses true, and the touch moves
            // to the item so the user drags it away instead of the character.
            characterHeldInteractable.ReleaseFromWearing(false);
            Interactable.TransferTouch(eventData, characterHeldInteractable.interactable.gameObject);
        }
        // ELSE: SEND THE TOUCH TO THE CHARACTER ROOT TO DRAG THE CHARACTER
        else
        {
            Interactable.TransferTouch(eventData, interactable.gameObject);
        }
    }


    public void SetCharacterInSelectionBar()
    {
        // A second call returns early, which also keeps the first saved pose from being
        // overwritten.
        if (isCharacterInDock)
        {
            return;
        }

        stateController.SetState(CharacterState.InSelectionBar);

        isCharacterInDock = true;
        // Gravity, colliders and touch detectors are turned off so the character stays still
        // inside the button and cannot be grabbed by its limbs.
        interactable.interactableRigidbody.useGravity = false;
        interactable.interactableRigidbody.isKinematic = true;
        interactable.interactableRigidbody.isKinematic = false;
        interactable.surfaceCollider.enabled = false;
        interactable.betweenInteractablesCollider.enabled = false;
        SetTouchDetectorsState(false);

        SaveCharacterTransformValues();
        // Parented under the button's view at a fixed local offset with unit scale; the earlier
        // pose survives only in the saved values.
        interactable.transform.SetParent(selectionButton.view.transform);
        interactable.transform.localPosition = new Vector3(0, -0.7f, 0);
        interactable.transform.localRotation = Quaternion.Euler(Vector3.zero);
        interactable.transform.localScale = Vector3.one;
    }
    public void PullCharacterFromSelectionBar()
    {
        // Undoes the physics and touch parts of SetCharacterInSelectionBar and clears the dock
        // flag, but leaves parent and position as they are and restores only the saved scale.
        interactable.transform.localScale = characterScale;
        interactable.transform.localRotation = Quaternion.identity;
        interactable.surfaceCollider.enabled = true;
        SetTouchDetectorsState(true);
        interactable.interactableRigidbody.isKinematic = false;
        isCharacterInDock = false;
    }



    public void SetTouchDetectorsState(bool isEnabled)
    {
        interactable.touchDetector.SetActive(isEnabled);
        // Every entry must be assigned, since each one is dereferenced; the array defaults to five
        // slots.
        for (int i = 0; i < touchDetectors.Length; i++)
        {
            touchDetectors[i].enabled = isEnabled;
        }
    }


    public override void Awake()
    {
        // Base setup runs first; the controllers are fetched from the same GameObject, and view is
        // the direct child named View, or null if there is none.
        base.Awake();

        stateController = GetComponent<CharacterStateController>();
        outfit = GetComponent<CharacterOutfit>();
        appearance = GetComponent<CharacterAppearance>();

        view = transform.Find("View");
    }

    private System.Collections.IEnumerator Start()
    {
        // Registration waits until the end of the first frame, so the location and captor have
        // finished their own Awake before they are called.
        yield return new WaitForEndOfFrame();

        if (characterLocation != null)
        {
            characterLocation.OnCharacterJoined(this);
        }
        // A captor assigned in the inspector is applied by replaying the drag checks; if no spot
        // matches the character's age, OnDropOver does nothing and the character stays free.
        if (characterCaptor != null)
        {
            // ASSIGN INTERACTABLE
            characterCaptor.CheckReactionConditions(interactable);
            characterCaptor.OnDropOver(interactable);
        }
    }
}
