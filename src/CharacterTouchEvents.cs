/*
 * Plays the pickup voice of the CharacterVoices found on the same object in Awake whenever a touch
 * starts, then returns false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterTouchEvents : TouchEvent
{
    private CharacterVoices characterVoices;

    public override bool OnTouchStarted(PointerEventData eventData = null)
    {
        characterVoices.PlayPickupVoice();
        return false;
    }

    private void Awake()
    {
        characterVoices = GetComponent<CharacterVoices>();
    }
}
