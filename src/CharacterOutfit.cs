using UnityEngine;

/// <summary>
/// The character's clothes; CharacterProperty finds it on its object.
/// </summary>
public class CharacterOutfit : MonoBehaviour
{
}
