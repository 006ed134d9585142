using UnityEngine;

/// <summary>
/// Switches a character's looks, each between two: hair colour, beard on or off, skin colour.
/// </summary>
public class CharacterAppearance : MonoBehaviour
{
    [Header("Hair colour")]
    public Renderer[] hairRenderers;
    public Material hairColor;
    public Material alternativeHairColor;

    [Header("Skin colour")]
    public Renderer[] skinRenderers;
    public Material skinColor;
    public Material alternativeSkinColor;

    private CharacterProperty character;

    public void ToggleHairColor()
    {
        ToggleMaterial(hairRenderers, hairColor, alternativeHairColor);
    }

    /// <summary>
    /// The beard is the character's beard container.
    /// </summary>
    public void ToggleBeard()
    {
        GameObject beard = character.containerBeard.gameObject;
        beard.SetActive(!beard.activeSelf);
    }

    public void ToggleSkinColor()
    {
        ToggleMaterial(skinRenderers, skinColor, alternativeSkinColor);
    }

    private void ToggleMaterial(Renderer[] renderers, Material material, Material alternativeMaterial)
    {
        foreach (Renderer partRenderer in renderers)
        {
            partRenderer.sharedMaterial = partRenderer.sharedMaterial == material ? alternativeMaterial : material;
        }
    }

    void Awake()
    {
        character = GetComponent<CharacterProperty>();
    }
}
