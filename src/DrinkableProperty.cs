/*
 * Lets a character drink from a container dragged onto its face. CheckReactionConditions claims
 * the first eligible character: face target, able to eat, and a supported age. Dragging over that
 * character starts a 0.5 s delayed coroutine that switches it to Drinking, and after that each
 * drag-over call removes one unit. Exiting or dropping releases the character. Falling below 10
 * ends the drink, hides the content and notifies IDrinkPropertyEvent components, and Refill
 * restores 100 and notifies them too. The content scale follows the amount, and disposal resets
 * the amount to the start value.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using ZenraNia;

public class DrinkableProperty : CharacterInteraction, IDisposableEvent
{
    public CharacterAge[] supportedAges;

    public override bool shouldCharacterLook
    {
        get { return false; }
        protected set { }
    }

    public float drinkAmount { get; private set; }
    public float drinkAmountOnStart = 0f;

    public Transform contentGroup;

    public DrinkablePropertyContent drinkContent { get; private set; }

    /// <summary>
    /// Filled in Start from sibling components, so Refill and FinishDrink depend on Start having
    /// run.
    /// </summary>
    private IDrinkPropertyEvent[] drinkEvents;

    /// <summary>
    /// Set by CheckReactionConditions and cleared by StopDrinking. While it is set, no other
    /// character can claim this drink.
    /// </summary>
    private CharacterProperty drinkingCharacter;
    private bool isWaitingForDrink = false;
    private bool isDrinking = false;

    private IEnumerator startDrinkingDelayed;

    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (receiverBodyPart == CharacterBodyPart.Face &&
            drinkingCharacter == null &&
            character.stateController.CheckIfStandOrSit(CharacterState.Eating))
        {
            foreach (var supportedAge in supportedAges)
            {
                if (supportedAge == character.characterAge)
                {
                    // The character is claimed inside the check, so it is already stored before
                    // any drag event arrives.
                    drinkingCharacter = character;

                    return true;
                }
            }
        }
        return false;
    }

    void IDisposableEvent.OnDisposeStart()
    {
        drinkAmount = drinkAmountOnStart;
        UpdateView();
    }

    void IDisposableEvent.OnDisposeEnd()
    {
    }

    public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false)
    {
        if (receiverBodyPart == CharacterBodyPart.Face && character == drinkingCharacter)
        {
            if (isDrinking)
            {
                Drink();
            }
            else if (!isWaitingForDrink && drinkAmount > 10f)
            {
                // At 10 or less nothing starts, which matches the floor that Drink clamps to. The
                // flag stops repeated drag-over calls from starting the coroutine twice.
                isWaitingForDrink = true;
                startDrinkingDelayed = StartDrinking();
                StartCoroutine(startDrinkingDelayed);
            }
        }
    }

    public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (receiverBodyPart == CharacterBodyPart.Face && character == drinkingCharacter)
        {
            StopDrinking();
        }
    }

    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        if (receiverBodyPart == CharacterBodyPart.Face && character == drinkingCharacter)
        {
            StopDrinking();
        }
        return false;
    }

    public void UpdateDrinkAmount(float newAmount)
    {
        drinkAmount = newAmount;
        UpdateView();
    }

    public bool Refill()
    {
        contentGroup.gameObject.SetActive(true);
        contentGroup.DOScale(Vector3.one, 0.5f);

        // The scale is not set through UpdateView here. The 0.5 s tween toward one reaches the
        // same scale that UpdateView gives at 100.
        drinkAmount = 100f;
        
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.OnLiquidRefill, SoundKitChannel.SFX_CHANNEL);

        foreach (var drinkEvent in drinkEvents)
        {
            drinkEvent.OnDrinkRefill();
        }

        return true;
    }

    private void Drink()
    {
        // Each call removes one unit. For example, 10.5 becomes 9.5, which is clamped to 10 and
        // ends the drink, leaving 10 for the next refill check.
        drinkAmount -= 1;

        if (drinkAmount < 10f)
        {
            drinkAmount = 10f;

            FinishDrink();
        }
        else
        {
            UpdateView();
        }
    }

    private void UpdateView()
    {
        // Maps amount 0..100 to an XZ scale of 0.6..1.0, while Y runs 0..1. For example, amount 50
        // gives XZ 0.8 and Y 0.5.
        var newContentScaleXZ = drinkAmount * (1f - 0.6f) / (100 - 0) + 0.6f;
        if (contentGroup != null)
        {
            contentGroup.localScale = new Vector3(newContentScaleXZ, drinkAmount * 0.01f, newContentScaleXZ);
        }
    }

    private IEnumerator StartDrinking()
    {
        yield return new WaitForSeconds(0.5f);
        isDrinking = true;
        drinkingCharacter.stateController.SetState(CharacterState.Drinking);
    }

    private void FinishDrink()
    {
        StopDrinking();

        if (contentGroup != null)
        {
            contentGroup.gameObject.SetActive(false);
        }

        foreach (var drinkEvent in drinkEvents)
        {
            drinkEvent.OnDrinkDepleted();
        }
    }

    private void StopDrinking()
    {
        // Stopping the pending coroutine covers exits that happen during the 0.5 s wait, so
        // Drinking is never set afterwards.
        if (startDrinkingDelayed != null) StopCoroutine(startDrinkingDelayed);

        if (isDrinking)
        {
            // Only a character that actually reached Drinking gets its state set back, to the
            // controller's characterState value.
            drinkingCharacter.stateController.SetState(drinkingCharacter.stateController.characterState);
        }

        isDrinking = false;
        isWaitingForDrink = false;
        drinkingCharacter = null;
    }

    private void Start()
    {
        drinkEvents = GetComponents<IDrinkPropertyEvent>();
        drinkContent = GetComponent<DrinkablePropertyContent>();

        drinkAmount = drinkAmountOnStart;
        UpdateView();
    }
}
