/*
 * Drives the character dock through simulated taps and drags and checks where dock buttons,
 * character views and characters end up. Small helpers find a dock button by its character's name,
 * project collider centres to screen points and read positions in the dock's local space.
 * TapDockButton toggles the dock and waits 0.6 s, the same wait used after every drop, so
 * positions are asserted only once movement has settled. The tests cover pulling a character out
 * and dropping it back, scrolling a strip bought with the full version, a closed dock ignoring
 * drags, and which side a dropped character lands on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The character dock, opened by its button, characters pulled out and dropped back, scrolling.
/// </summary>
public class DockTests : GameTest
{
    private CharacterSelectionButton Button(string character)
    {
        // First throws when no button's original character has this name, so a misspelled name
        // fails the test at once.
        return scene.dock.characterSelectionButtons.First(b => b.originalCharacter.name == character);
    }

    private Vector2 Center(GameObject gameObject)
    {
        // The object must carry a BoxCollider; the collider's local centre is turned into a world
        // point and then into a screen point.
        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        return ScreenPoint(gameObject.transform.TransformPoint(box.center));
    }

    private float DockX(Component component)
    {
        // Measured in the dock's local space, so values such as -0.35 and 0.35 do not depend on
        // where the dock sits on screen but do include how far the strip is scrolled.
        return scene.dock.transform.InverseTransformPoint(component.transform.position).x;
    }

    private Vector2 DropArea
    {
        // Drops are aimed 300 px to the left or right of this point to choose where a character
        // goes back into the strip.
        get { return ScreenPoint(scene.dock.GetComponentInChildren<CharacterSelectionDetector>()); }
    }

    private void TapDockButton()
    {
        Host.Tap(Center(scene.dockSlider.gameObject));
        Host.Run(0.6f);
    }

    [Fact]
    public void DockListsAbsentCharactersLetsOneOutAndTakesItBack()
    {
        StartPlaying();
        // With only these two characters in the dock they sit symmetrically at -0.35 and 0.35; the
        // father and ParkBaby are expected to be outside it.
        CharacterSelectionButton girl = Button("SnowGirl"), grandpa = Button("SnowGrandpa");
        CharacterProperty snowGirl = girl.originalCharacter;
        TapDockButton();
        Assert.True(scene.dockSlider.dockOpened);
        Assert.True(snowGirl.isCharacterInDock);
        Assert.Equal(girl.posY, girl.view.transform.localPosition.y, 2);
        Assert.Equal(-0.35f, DockX(girl), 2);
        Assert.Equal(0.35f, DockX(grandpa), 2);
        Assert.False(scene.father.isCharacterInDock);
        Assert.False(Button("ParkBaby").originalCharacter.isCharacterInDock);

        // Dragging 400 px up from the button pulls the character out: it is reparented to the
        // location, listed in locationCharacters and follows the finger within one pixel.
        Vector2 finger = Center(girl.buttonTouchDetector) + new Vector2(100, 400);
        DragTo(Center(girl.buttonTouchDetector), finger);
        Assert.False(snowGirl.isCharacterInDock);
        Assert.Same(ActualLocation.transform, snowGirl.transform.parent);
        Assert.Contains(snowGirl, ActualLocation.locationCharacters);
        Assert.True(Vector2.Distance(finger, ScreenPoint(snowGirl)) < 1);
        // One more move and step before release shows the character still tracks the finger;
        // afterwards grandpa, now alone, recentres at 0.
        Host.Move(finger + new Vector2(200, 0));
        Host.Step();
        Host.Release();
        Host.Run(0.6f);
        Assert.True(Vector2.Distance(finger + new Vector2(200, 0), ScreenPoint(snowGirl)) < 1);
        Assert.Equal(0, DockX(grandpa), 2);

        // Dropping right of the drop area puts SnowGirl back to grandpa's right, so the order is
        // now reversed: girl at 0.35, grandpa at -0.35.
        DragAndDrop(Center(snowGirl.touchDetectors[4].gameObject), DropArea + new Vector2(300, 0));
        Host.Run(0.6f);
        Assert.True(snowGirl.isCharacterInDock);
        Assert.Same(girl.view.transform, snowGirl.transform.parent);
        Assert.DoesNotContain(snowGirl, ActualLocation.locationCharacters);
        Assert.Equal(0.35f, DockX(girl), 2);
        Assert.Equal(-0.35f, DockX(grandpa), 2);
        Assert.Equal(girl.posY, girl.view.transform.localPosition.y, 2);

        CharacterSelectionButton mother = Button("Mother");
        // Mother dropped on the left side must also end with her view at her own button's posY.
        DragAndDrop(Center(scene.mother.touchDetectors[4].gameObject), DropArea - new Vector2(300, 0));
        Host.Run(0.6f);
        Assert.True(scene.mother.isCharacterInDock);
        Assert.Equal(mother.posY, mother.view.transform.localPosition.y, 2);

        TapDockButton();
        Assert.False(scene.dockSlider.dockOpened);
        // Closing lowers each view by hiddenOffsetY: open y equals posY, closed y equals posY
        // minus hiddenOffsetY.
        Assert.Equal(girl.posY - girl.hiddenOffsetY, girl.view.transform.localPosition.y, 2);
    }

    [Fact]
    public void MoreThanFiveScrollWithinBoundsSnapAndShowEdgeArrows()
    {
        StartPlaying();
        Store.AnswerForTests(true, "1 $");
        scene.gameDelegate.OnBuyFullVersionButtonTap();
        Host.Run(1f);
        TapDockButton();
        CharacterSelectionButton middle = Button("BeachMom");
        Assert.Equal(0, DockX(middle), 2);
        Assert.True(scene.dock.leftCharacterArrow.activeSelf);
        Assert.True(scene.dock.rightCharacterArrow.activeSelf);

        DragTo(Center(middle.buttonTouchDetector), Center(middle.buttonTouchDetector) + new Vector2(1000, 0));
        Assert.InRange(scene.dock.charactersGroup.localPosition.x, 1.4f, 1.5f);
        Host.Release();
        Host.Run(0.6f);
        Assert.Equal(1.4f, scene.dock.charactersGroup.localPosition.x, 2);
        Assert.True(middle.originalCharacter.isCharacterInDock);
        Assert.False(scene.dock.leftCharacterArrow.activeSelf);
        Assert.True(scene.dock.rightCharacterArrow.activeSelf);

        Host.Tap(Center(scene.dock.rightCharacterArrow));
        Host.Run(0.6f);
        Assert.Equal(0.7f, scene.dock.charactersGroup.localPosition.x, 2);
        Assert.True(scene.dock.leftCharacterArrow.activeSelf);

        DragTo(Center(middle.buttonTouchDetector), Center(middle.buttonTouchDetector) + new Vector2(60, 0));
        Host.Release();
        Host.Run(0.6f);
        Assert.Equal(1.4f, scene.dock.charactersGroup.localPosition.x, 2);
    }

    [Fact]
    public void ClosedDockTakesNoDragAndADropLeftOfTheStripGoesFirst()
    {
        StartPlaying();
        CharacterSelectionButton girl = Button("SnowGirl"), grandpa = Button("SnowGrandpa");
        CharacterProperty snowGirl = girl.originalCharacter;
        Vector3 mother = scene.mother.transform.localPosition;
        TapDockButton();
        TapDockButton();
        DragAndDrop(Center(girl.buttonTouchDetector), Center(girl.buttonTouchDetector) + new Vector2(0, 400));
        Assert.True(snowGirl.isCharacterInDock);
        Assert.Equal(mother, scene.mother.transform.localPosition);

        TapDockButton();
        DragAndDrop(Center(girl.buttonTouchDetector), new Vector2(960, 500));
        DragAndDrop(Center(snowGirl.touchDetectors[4].gameObject), DropArea - new Vector2(300, 0));
        Host.Run(0.6f);
        Assert.True(snowGirl.isCharacterInDock);
        Assert.True(DockX(girl) < DockX(grandpa));
    }
}
