/*
 * These tests drag items from the scene onto a character's face or head detectors, then check the
 * character's state, the items' levels and looks, and the success effects and sounds. Helpers
 * place everything at depth z = -10: the character at the origin and the items to its sides. An
 * item is held in place with HoldDrag. LeaveAndDrop moves it away to Aside, releases it and steps
 * one frame so the drop is handled before the next assert. Item components are added before
 * TurnOn, just as in the scene tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Feeding, drinking and changing looks at a character's face and head; the state and dispose rules.
/// </summary>
public class CharacterCareTests : GameTest
{
    /// <summary>
    /// A point up and to the left of the character at the same depth, away from its detectors,
    /// where a held item can rest or be dropped.
    /// </summary>
    private Vector2 Aside
    {
        get { return ScreenPoint(new Vector3(-2.5f, 1.5f, -10)); }
    }

    /// <summary>
    /// touchDetectors[3] is used as the face, [2] as the head.
    /// </summary>
    private Vector2 Face(CharacterProperty character)
    {
        return ScreenPoint(character.touchDetectors[3]);
    }

    private Vector2 Head(CharacterProperty character)
    {
        // 0.15 above the head detector's centre, so the point lands on the head detector.
        return ScreenPoint(character.touchDetectors[2].transform.position + new Vector3(0, 0.15f, 0));
    }

    /// <summary>
    /// Counts the AudioSources on the game manager whose clip is this one; the tests below use it
    /// as how many times that sound was played.
    /// </summary>
    private int Played(AudioClip clip)
    {
        return scene.gameManager.GetComponents<AudioSource>().Count(source => source.clip == clip);
    }

    private CharacterProperty Adult()
    {
        return Character("Dad", new Vector3(0, 0, -10), CharacterAge.Adult);
    }

    private Interactable Food(params CharacterAge[] ages)
    {
        // Sits where Cup also sits, so a test uses either Food or Cup, never both.
        Interactable food = Item("Food", new Vector3(-1.5f, 0.5f, -10));
        // Only characters whose age is in ages eat this food; Disposable lets it be hidden after
        // eating.
        food.gameObject.AddComponent<EdibleProperty>().supportedAges = ages;
        food.gameObject.AddComponent<DisposableProperty>();
        return food;
    }

    private DrinkableProperty Cup(float level, bool refillOnTouch)
    {
        Interactable cup = Item("Cup", new Vector3(-1.5f, 0.5f, -10));
        DrinkableProperty drink = cup.gameObject.AddComponent<DrinkableProperty>();
        drink.supportedAges = new[] { CharacterAge.Adult };
        // level becomes the drink's starting amount. With refillOnTouch, bringing the cup to the
        // face raises it to 100, as the drink test shows.
        drink.drinkAmountOnStart = level;
        drink.contentGroup = Make.Object("Content", cup.view.transform).transform;
        if (refillOnTouch)
        {
            cup.gameObject.AddComponent<RefillDrinkOnTouch>();
        }
        return drink;
    }

    private Interactable Tool<T>(string name, float x) where T : CharacterInteraction, new()
    {
        Interactable tool = Item(name, new Vector3(x, 0.5f, -10));
        tool.gameObject.AddComponent<T>();
        return tool;
    }

    private void HoldOverHead(Interactable tool, CharacterProperty character, float seconds)
    {
        // Drags the tool from where it lies onto the head, then holds it still there for seconds.
        DragTo(ScreenPoint(tool), Head(character));
        HoldDrag(Head(character), seconds);
    }

    /// <summary>
    /// Hovers at Aside for seconds first, so the item has left the character before it is released.
    /// </summary>
    private void LeaveAndDrop(float seconds)
    {
        HoldDrag(Aside, seconds);
        Host.Release();
        Host.Step();
    }

    [Fact]
    public void FoodOverTheFaceOpensTheMouthAndOnDropIsEaten()
    {
        StartPlaying();
        CharacterProperty dad = Adult();
        Interactable food = Food(CharacterAge.Kid, CharacterAge.Adult);
        TurnOn(dad, food);

        // Dragging over the face, without dropping, already opens the mouth.
        DragTo(ScreenPoint(food), Face(dad));
        Assert.True(dad.stateController.isOpeningMouth);

        Host.Release();
        Host.Step();
        // One step after the drop the character shows Eating.
        Assert.Equal(CharacterState.Eating, dad.stateController.shownState);
        Host.Run(0.4f);
        // At 0.4 s the food is within 0.1 of a point just above and in front of the mouth
        // container, and has shrunk below 0.2.
        Vector3 mouth = dad.containerMouth.position + new Vector3(0, 0.2f, -0.35f);
        Assert.True(Vector3.Distance(mouth, food.view.transform.position) < 0.1f);
        Assert.True(food.view.transform.localScale.x < 0.2f);

        Host.Run(0.2f);
        // By 0.6 s the food is hidden, its view scale is back to one and its touch detector is on
        // again.
        Assert.False(food.gameObject.activeSelf);
        Assert.Equal(Vector3.one, food.view.transform.localScale);
        Assert.True(food.touchDetector.activeSelf);
    }

    [Fact]
    public void FoodForAnotherAgeIsNotEaten()
    {
        StartPlaying();
        CharacterProperty dad = Adult();
        Interactable food = Food(CharacterAge.Baby);
        TurnOn(dad, food);

        // Food for babies only is refused by an adult: no Eating, and the food goes back under
        // interactablesGroup, still active.
        DragAndDrop(ScreenPoint(food), Face(dad));
        Assert.Equal(CharacterState.Idle, dad.stateController.shownState);
        Assert.True(food.gameObject.activeSelf);
        Assert.Same(ActualLocation.interactablesGroup, food.transform.parent);
    }

    [Fact]
    public void DrinkOverTheFaceEmptiesToTenLeavingRestoresThePoseAndTouchRefills()
    {
        StartPlaying();
        CharacterProperty dad = Adult();
        DrinkableProperty drink = Cup(50, true);
        TurnOn(dad, drink);

        DragTo(ScreenPoint(drink), Face(dad));
        // Touching the face with the refill component brings 50 up to 100.
        Assert.Equal(100f, drink.drinkAmount);
        HoldDrag(Face(dad), 0.3f);
        // At 0.3 s the drinking has not begun; at 0.6 s it has.
        Assert.Equal(CharacterState.Idle, dad.stateController.shownState);
        HoldDrag(Face(dad), 0.3f);
        Assert.Equal(CharacterState.Drinking, dad.stateController.shownState);
        float level = drink.drinkAmount;
        HoldDrag(Face(dad), Host.frameDuration);
        // While drinking, the level falls by exactly 1 per frame.
        Assert.Equal(level - 1, drink.drinkAmount);

        HoldDrag(Face(dad), 2f);
        // Drinking ends at 10, not 0: the content is hidden and the pose goes back to Idle.
        Assert.Equal(10f, drink.drinkAmount);
        Assert.False(drink.contentGroup.gameObject.activeSelf);
        Assert.Equal(CharacterState.Idle, dad.stateController.shownState);
        LeaveAndDrop(Host.frameDuration);

        // The dropped cup is picked up at Aside; touching the face refills it to 100 again.
        DragTo(Aside, Face(dad));
        Assert.Equal(100f, drink.drinkAmount);
        HoldDrag(Face(dad), 0.6f);
        Assert.Equal(CharacterState.Drinking, dad.stateController.shownState);
        // Dropping the cup mid-drink puts the character back to Idle.
        LeaveAndDrop(Host.frameDuration);
        Assert.Equal(CharacterState.Idle, dad.stateController.shownState);
    }

    [Fact]
    public void DrinkAtTenIsNotDrunk()
    {
        StartPlaying();
        CharacterProperty dad = Adult();
        DrinkableProperty drink = Cup(10, false);
        TurnOn(dad, drink);

        DragTo(ScreenPoint(drink), Face(dad));
        // A cup already at 10 is never drunk, even after a full second at the face, and its
        // content stays shown.
        HoldDrag(Face(dad), 1f);
        Assert.Equal(CharacterState.Idle, dad.stateController.shownState);
        Assert.Equal(10f, drink.drinkAmount);
        Assert.True(drink.contentGroup.gameObject.activeSelf);
    }

    [Fact]
    public void DyeShaverAndSunscreenOverTheHeadToggleLooksEverySecondUntilTheyLeave()
    {
        StartPlaying();
        CharacterProperty dad = Adult();
        Interactable dye = Tool<ChangeHairColorOnDrag>("Dye", -1.5f);
        Interactable shaver = Tool<ShaverCharacterInteraction>("Shaver", 1.5f);
        Interactable sunscreen = Tool<SunscreenCharacterInteraction>("Sunscreen", 2.3f);
        TurnOn(dad, dye, shaver, sunscreen);
        CharacterAppearance looks = dad.appearance;
        Renderer hair = looks.hairRenderers[0];

        // At 0.7 s over the head the hair still has its first material.
        HoldOverHead(dye, dad, 0.7f);
        Assert.Same(looks.hairColor, hair.sharedMaterial);
        HoldDrag(Head(dad), 0.4f);
        // By 1.1 s it has switched, with success particles and one OnSuccess.
        Assert.Same(looks.alternativeHairColor, hair.sharedMaterial);
        Assert.True(scene.effects.successParticles.isPlaying);
        Assert.Equal(1, Played(scene.sceneSound.OnSuccess));
        HoldDrag(Head(dad), 1f);
        // About a second later it switches back. Each switch plays OnSuccess, so the count is 2
        // after the dye.
        Assert.Same(looks.hairColor, hair.sharedMaterial);
        // 1.5 s away from the head switches nothing.
        LeaveAndDrop(1.5f);
        Assert.Same(looks.hairColor, hair.sharedMaterial);
        Assert.Equal(2, Played(scene.sceneSound.OnSuccess));

        HoldOverHead(shaver, dad, 1.1f);
        LeaveAndDrop(1.5f);
        // 1.1 s with the shaver switches the beard on, once.
        Assert.True(dad.containerBeard.gameObject.activeSelf);

        HoldOverHead(sunscreen, dad, 1.1f);
        LeaveAndDrop(1.5f);
        Assert.Same(looks.alternativeSkinColor, looks.skinRenderers[0].sharedMaterial);
        // 2 for the dye, 1 for the shaver, 1 for the sunscreen gives 4.
        Assert.Equal(4, Played(scene.sceneSound.OnSuccess));
    }

    [Fact]
    public void ShaverOverAKidDoesNothing()
    {
        StartPlaying();
        CharacterProperty kid = Character("Kid", new Vector3(0, 0, -10), CharacterAge.Kid);
        Interactable shaver = Tool<ShaverCharacterInteraction>("Shaver", 1.5f);
        TurnOn(kid, shaver);

        // A kid's head gets no beard, no particles and no OnSuccess, even after 1.5 s.
        HoldOverHead(shaver, kid, 1.5f);
        Assert.False(kid.containerBeard.gameObject.activeSelf);
        Assert.False(scene.effects.successParticles.isPlaying);
        Assert.Equal(0, Played(scene.sceneSound.OnSuccess));
    }

    [Fact]
    public void PassingStatesReturnToTheLastingPoseAndOnlyStandingOrSeatedCharactersEat()
    {
        StartPlaying();
        CharacterProperty dad = Adult();
        Interactable food = Food(CharacterAge.Adult);
        TurnOn(dad, food);
        CharacterStateController states = dad.stateController;
        EdibleProperty edible = food.GetComponent<EdibleProperty>();

        states.SetState(CharacterState.Seated);
        DragTo(ScreenPoint(food), Face(dad));
        // Seated, the character still plays OpeningMouth, while characterState stays Seated.
        Assert.True(dad.view.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("OpeningMouth"));
        Assert.Equal(CharacterState.Seated, states.characterState);
        LeaveAndDrop(Host.frameDuration);
        // After the drop both the shown state and the animator are back to Seated.
        Assert.Equal(CharacterState.Seated, states.shownState);
        Assert.True(dad.view.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Seated"));

        // Food reacts at the face and not at the head.
        Assert.True(edible.CheckReactionConditions(dad, CharacterBodyPart.Face));
        Assert.False(edible.CheckReactionConditions(dad, CharacterBodyPart.Head));
        states.SetState(CharacterState.InSelectionBar);
        // InSelectionBar and LyingDown rule out eating; Idle still allows drinking.
        Assert.False(states.CheckIfStandOrSit(CharacterState.Eating));
        states.SetState(CharacterState.LyingDown);
        Assert.False(edible.CheckReactionConditions(dad, CharacterBodyPart.Face));
        states.SetState(CharacterState.Idle);
        Assert.True(states.CheckIfStandOrSit(CharacterState.Drinking));
    }

    [Fact]
    public void DisposeTellsEachEventBeforeAndAfterHidingAndResetsADrink()
    {
        StartPlaying();
        DrinkableProperty drink = Cup(40, false);
        DisposeProbe probe = drink.gameObject.AddComponent<DisposeProbe>();
        drink.gameObject.AddComponent<DisposableProperty>();
        TurnOn(drink);

        // Lowers the level from its start of 40 to 20 before disposing.
        drink.UpdateDrinkAmount(20);
        drink.interactable.disposable.Dispose();
        // OnDisposeStart runs while the object is active and OnDisposeEnd after it is hidden.
        Assert.Equal(new[] { "start True", "end False" }, probe.calls);
        // Dispose also puts the drink back to its start of 40.
        Assert.Equal(40f, drink.drinkAmount);
        Assert.False(drink.gameObject.activeSelf);
    }

    /// <summary>
    /// Records activeSelf at each dispose callback, so calls shows both the order of the two events
    /// and when the object was hidden.
    /// </summary>
    private class DisposeProbe : MonoBehaviour, IDisposableEvent
    {
        public readonly List<string> calls = new List<string>();

        public void OnDisposeStart()
        {
            calls.Add("start " + gameObject.activeSelf);
        }

        public void OnDisposeEnd()
        {
            calls.Add("end " + gameObject.activeSelf);
        }
    }
}
