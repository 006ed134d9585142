using UnityEngine;

/// <summary>
/// The character's voice clips, played through the sound kit.
/// </summary>
public class CharacterVoices : MonoBehaviour
{
    public AudioClip pickupVoice;

    public void PlayPickupVoice()
    {
        GameManager.instance.soundKit.PlayClip(pickupVoice);
    }
}
