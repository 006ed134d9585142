/*
 * Drives a scripted play-through against the scene from Scene.Build and prints the state it reads
 * back after each step. Main alternates calls into Host, which receive the time spans and touches,
 * with direct calls on scene components. The helpers turn world positions into screen points
 * through the scene camera and play a drag as a pressed pointer moved in even steps.
 */
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs the engine loop and plays as a player would (the title, Play, the
/// intro, then a character carried from the hotel to the snow through the dock), printing what happens.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set once by Main and read by ScreenPoint, so the helpers work only after Scene.Build has
    /// run.
    /// </summary>
    private static Scene scene;

    public static void Main()
    {
        Host.Reset();
        scene = Scene.Build();
        // Subscribed before the first Host.Run, so every state change from then on is printed.
        scene.gameManager.gameStateChanged += () => Say("game state is now " + scene.gameManager.gameState);

        Host.Run(2f);
        Say("title shown: " + scene.title.gameObject.activeInHierarchy + ", play button alpha " + scene.title.buttonPlayImage.color.a.ToString("0.00")
            + ", music playing: " + scene.sceneSound.musicSource.isPlaying + ", touch on: " + scene.gameDelegate.touchRaycaster.enabled);

        Say("the player taps Play");
        scene.uiManager.OnTapOnPlayButton();
        Host.Run(3f);
        Say("intro: taxi at " + scene.taxi.transform.position + ", father walking at " + scene.father.transform.position);
        Host.Run(4.5f);
        Say("intro over: camera at " + scene.camera.transform.position + ", hotel top gone: " + (scene.introduction.hotelTop == null)
            + ", touch on: " + scene.gameDelegate.touchRaycaster.enabled + ", music volume " + scene.sceneSound.musicSource.volume.ToString("0.00"));

        Say("the player taps the dock button");
        // The tap lands 0.3 above the dock button's origin, the centre of the box Scene.BuildDock
        // gives it.
        Host.Tap(ScreenPoint(scene.dockSlider.transform.position + new Vector3(0, 0.3f, 0)));
        Host.Run(0.5f);
        Say("dock open: " + scene.dockSlider.dockOpened);

        Say("the player drags the father into the dock");
        // touchDetectors[4] is the Body box; the drop point is dockGroup's position raised toward
        // the drop area's height.
        DragAndDrop(ScreenPoint(scene.father.touchDetectors[4].transform.position), ScreenPoint(scene.dockSlider.transform.parent.position + new Vector3(0.5f, 0.4f, 0)));
        Say("father in the dock: " + scene.father.isCharacterInDock + ", his place: " + PlaceName(scene.father));

        Say("the player picks the snow in the location selector");
        scene.locationSelector.Expand();
        scene.locationSelector.OnTapOnLocationButton(1);
        Host.Run(3f);
        Say("now in " + scene.sceneLocation.actualLocation.name + ", camera at " + scene.camera.transform.position
            + ", touch on: " + scene.gameDelegate.touchRaycaster.enabled);

        Say("the player opens the dock and pulls the father out of it");
        Host.Tap(ScreenPoint(scene.dockSlider.transform.position + new Vector3(0, 0.3f, 0)));
        Host.Run(0.5f);
        Vector2 button = ScreenPoint(scene.father.selectionButton.buttonTouchDetector.transform.position);
        // Drags the button 200 pixels left and 400 pixels up in screen space.
        DragAndDrop(button, button + new Vector2(-200, 400));
        Say("father in the dock: " + scene.father.isCharacterInDock + ", his place: " + PlaceName(scene.father) + ", at " + scene.father.transform.position);
    }

    private static void DragAndDrop(Vector2 from, Vector2 to)
    {
        Host.Press(from);
        // Twenty moves at fractions 1/20 through 20/20, each followed by Host.Step; the last move
        // lands exactly on to, so the release happens at the target. From (0, 0) to (200, 400) the
        // first move is to (10, 20).
        for (int i = 1; i <= 20; i++)
        {
            Host.Move(Vector2.Lerp(from, to, i / 20f));
            Host.Step();
        }
        Host.Release();
        Host.Run(0.5f);
    }

    private static Vector2 ScreenPoint(Vector3 worldPosition)
    {
        return scene.camera.WorldToScreenPoint(worldPosition);
    }

    private static string PlaceName(CharacterProperty character)
    {
        // Prints "none" when the character has no place.
        return character.characterLocation != null ? character.characterLocation.name : "none";
    }

    private static void Say(string line)
    {
        // Time.time is formatted as 00.00, so 7.5 seconds prints as 07.50.
        System.Console.WriteLine("[" + Time.time.ToString("00.00") + " s] " + line);
    }
}
