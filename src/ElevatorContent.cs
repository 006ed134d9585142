/*
 * Keeps the list of characters captured in the elevator. When the elevator is placed at a
 * location, it reparents itself and moves each captured character's location membership to the new
 * location.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElevatorContent : MonoBehaviour
{
    [HideInInspector]
    public LocationController lastElevatorFloor;
    
    private List<CharacterProperty> characters = new List<CharacterProperty>();
    
    public void SetElevatorInLocation(LocationController location, Transform elevatorGroup)
    {
        transform.SetParent(elevatorGroup);
        
        for (int i = 0; i < characters.Count; i++)
        {
            var character = characters[i];
            // The old location is notified before characterLocation is overwritten; after the
            // overwrite it could no longer be reached.
            character.characterLocation.OnCharacterLeft(character);
            location.OnCharacterJoined(character, isCaptured: true);
            character.characterLocation = location;
        }
    }

    public void ResetElevatorPosition()
    {
        transform.localPosition = Vector3.zero;
    }
    
    public void OnCharacterCaptured(CharacterProperty character)
    {
        if (!characters.Contains(character)) characters.Add(character);
    }

    public void OnCharacterReleased(CharacterProperty character)
    {
        characters.Remove(character);
    }
}
