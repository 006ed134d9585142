using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts from an empty engine and builds the start's scene, then plays
/// it through the stand-in's loop and touches, as a player would.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected Scene scene;

    protected GameTest()
    {
        Host.Reset();
        Store.AnswerForTests(false, null);
        Analytics.postedEvents.Clear();
    }

    public void Dispose()
    {
        Host.Reset();
        Store.AnswerForTests(false, null);
    }

    /// <summary>
    /// The scene loaded and on the title.
    /// </summary>
    protected void StartScene()
    {
        scene = Scene.Build();
        Host.Run(1f);
    }

    /// <summary>
    /// Title, Play, the intro to its end: the game is Playing in the hotel.
    /// </summary>
    protected void StartPlaying()
    {
        StartScene();
        scene.uiManager.OnTapOnPlayButton();
        Host.Run(7f);
    }

    protected LocationController ActualLocation
    {
        get { return scene.sceneLocation.actualLocation; }
    }

    protected Vector2 ScreenPoint(Vector3 worldPosition)
    {
        return scene.camera.WorldToScreenPoint(worldPosition);
    }

    protected Vector2 ScreenPoint(Component component)
    {
        return ScreenPoint(component.transform.position);
    }

    /// <summary>
    /// Press at from and move to to in steps, one frame each; the finger stays down.
    /// </summary>
    protected void DragTo(Vector2 from, Vector2 to, int steps = 10)
    {
        Host.Press(from);
        for (int i = 1; i <= steps; i++)
        {
            Host.Move(Vector2.Lerp(from, to, (float)i / steps));
            Host.Step();
        }
    }

    protected void DragAndDrop(Vector2 from, Vector2 to, int steps = 10)
    {
        DragTo(from, to, steps);
        Host.Release();
        Host.Step();
    }

    /// <summary>
    /// Keeps the finger still on its point for that long, sending a drag step every frame.
    /// </summary>
    protected void HoldDrag(Vector2 at, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.frameDuration)
        {
            Host.Move(at);
            Host.Step();
        }
    }

    /// <summary>
    /// An inactive interactable in the current location; add its properties, then turn it on.
    /// </summary>
    protected Interactable Item(string name, Vector3 worldPosition, InteractableType type = InteractableType.Generic)
    {
        Interactable item = Make.Item(name, ActualLocation.interactablesGroup, Vector3.zero, type);
        item.transform.position = worldPosition;
        return item;
    }

    /// <summary>
    /// An inactive character of the current location standing at worldPosition, facing the camera.
    /// </summary>
    protected CharacterProperty Character(string name, Vector3 worldPosition, CharacterAge age, CharacterGender gender = CharacterGender.Male)
    {
        CharacterProperty character = Make.Character(name, ActualLocation.transform, Vector3.zero, age, gender, ActualLocation);
        character.transform.position = worldPosition;
        return character;
    }

    /// <summary>
    /// Turns built objects on and lets them start.
    /// </summary>
    protected static void TurnOn(params Component[] components)
    {
        foreach (Component component in components)
        {
            component.gameObject.SetActive(true);
        }
        Host.Step(2);
    }
}
