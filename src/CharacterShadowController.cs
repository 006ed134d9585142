using UnityEngine;

/// <summary>
/// Shows or hides the character's blob shadow.
/// </summary>
public class CharacterShadowController : MonoBehaviour
{
    public GameObject shadow;

    public void SetShadow(bool isEnabled)
    {
        shadow.SetActive(isEnabled);
    }
}
