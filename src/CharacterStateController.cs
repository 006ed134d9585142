using UnityEngine;

/// <summary>
/// Shows a character's state on its view's Animator. characterState is the lasting pose (Idle, Seated,
/// LyingDown, SeatedHappy); the other states (opening the mouth, eating, drinking, sitting in the dock ...)
/// are shown without changing it, so SetState(characterState) goes back to the pose.
/// </summary>
public class CharacterStateController : MonoBehaviour
{
    public CharacterState characterState { get; private set; }
    public CharacterState shownState { get; private set; }

    public bool isOpeningMouth
    {
        get { return shownState == CharacterState.OpeningMouth; }
    }

    private CharacterProperty character;

    public void SetState(CharacterState state)
    {
        if (state == CharacterState.Idle || state == CharacterState.Seated ||
            state == CharacterState.LyingDown || state == CharacterState.SeatedHappy)
        {
            characterState = state;
        }
        shownState = state;
        character.view.GetComponent<Animator>().Play(state.ToString());
    }

    /// <summary>
    /// The action (eating, drinking) plays standing or seated: not lying down, nor from the dock.
    /// </summary>
    public bool CheckIfStandOrSit(CharacterState action)
    {
        return characterState != CharacterState.LyingDown && shownState != CharacterState.InSelectionBar;
    }

    public void ShowEyesNormal()
    {
        ShowEyes(character.containerEyesNormal);
    }

    public void ShowEyesSmile()
    {
        ShowEyes(character.containerEyesSmile);
    }

    public void ShowEyesSurprise()
    {
        ShowEyes(character.containerEyesSuprise);
    }

    private void ShowEyes(Transform eyes)
    {
        character.containerEyesNormal.gameObject.SetActive(eyes == character.containerEyesNormal);
        character.containerEyesSmile.gameObject.SetActive(eyes == character.containerEyesSmile);
        character.containerEyesSuprise.gameObject.SetActive(eyes == character.containerEyesSuprise);
    }

    void Awake()
    {
        character = GetComponent<CharacterProperty>();
    }
}
