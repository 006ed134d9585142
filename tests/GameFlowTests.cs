/*
 * Follows the game through its GameState values by calling the UI manager's handlers directly
 * instead of tapping. Launch shows the title with both touch raycasters off, Play runs about seven
 * seconds of intro before Playing, Home returns to the title, and a second Play goes straight to
 * Playing. Touch being off is checked as the sign of a transition, during which Home must do
 * nothing.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Launch to the title, Play and the intro, home and play again.
/// </summary>
public class GameFlowTests : GameTest
{
    [Fact]
    public void LaunchShowsTheTitleWithTouchOffAndMusicPlaying()
    {
        StartScene();
        Assert.Equal(GameState.GameTitle, scene.gameManager.gameState);
        Assert.False(scene.gameDelegate.touchRaycaster.enabled);
        Assert.False(scene.gameDelegate.touchRaycaster2D.enabled);
        Assert.True(scene.title.gameObject.activeInHierarchy);
        Assert.Equal(0f, scene.title.buttonPlayImage.color.a);

        // After 1.3 s the Play button has faded from alpha 0 to 1, and both selector panels are
        // still parked at x = 350, away from the 0 they reach in play.
        Host.Run(1.3f);
        Assert.Equal(1f, scene.title.buttonPlayImage.color.a, 2);
        Assert.Equal(Vector3.one, scene.title.hotelTransform.localScale);
        Assert.True(scene.sceneSound.musicSource.isPlaying);
        Assert.True(scene.sceneSound.musicSource.loop);
        Assert.Equal(scene.sceneSound.backgroundMusic, scene.sceneSound.musicSource.clip);
        Assert.False(scene.uiManager.MenuButton.activeSelf);
        Assert.Equal(350f, scene.locationSelector.mainGroup.anchoredPosition.x, 1);
        Assert.Equal(350f, scene.ambientLightSelector.mainGroup.anchoredPosition.x, 1);
    }

    [Fact]
    public void PlayRunsTheIntroThenPlaying()
    {
        StartScene();
        scene.uiManager.OnTapOnPlayButton();
        Assert.Equal(GameState.Intro, scene.gameManager.gameState);
        Assert.False(scene.title.gameObject.activeSelf);
        Assert.True(scene.uiManager.GameIntroGroup.activeSelf);

        // About 4.6 s into the intro the bellboy has received ThankYou, the taxi is past x = -47.5
        // and the left hotel door has opened to -2.35.
        Host.Run(4.6f);
        Assert.Contains("ThankYou", scene.bellboy.view.GetComponent<Animator>().triggers);
        Assert.True(scene.taxi.transform.localPosition.x > -47.5f);
        Assert.Equal(-2.35f, scene.introduction.hotelDoorL.localPosition.x, 2);

        // A further 2.4 s, 7 s in all, reaches Playing; hotelTop compares equal to null because a
        // destroyed Unity object does.
        Host.Run(2.4f);
        Assert.Equal(GameState.Playing, scene.gameManager.gameState);
        Assert.Equal(new Vector3(0, 5, -21), scene.camera.transform.localPosition);
        Assert.True(scene.introduction.hotelTop == null);
        Assert.True(scene.father.interactable.surfaceCollider.enabled);
        Assert.True(scene.son.interactable.interactableRigidbody.useGravity);
        Assert.Equal(0.7f, scene.sceneSound.musicSource.volume, 2);
        Assert.True(scene.gameDelegate.touchRaycaster.enabled);
        Assert.True(scene.uiManager.MenuButton.activeSelf);
        Assert.False(scene.uiManager.GameIntroGroup.activeSelf);
        Assert.Equal(0f, scene.locationSelector.mainGroup.anchoredPosition.x, 1);
        Assert.Equal(0f, scene.ambientLightSelector.mainGroup.anchoredPosition.x, 1);
        Assert.Equal(0f, scene.dockSlider.dockGroup.localPosition.y, 2);
    }

    [Fact]
    public void HomeGoesToTheTitleAndPlayResumesWithoutIntro()
    {
        StartPlaying();
        scene.uiManager.OnTapOnHomeButton();
        Assert.Equal(GameState.GameTitle, scene.gameManager.gameState);
        Assert.False(scene.gameDelegate.touchRaycaster.enabled);
        Assert.False(scene.uiManager.MenuButton.activeSelf);

        // Unlike the first Play, this one reaches Playing at once with the intro group still
        // hidden.
        scene.uiManager.OnTapOnPlayButton();
        Assert.Equal(GameState.Playing, scene.gameManager.gameState);
        Assert.True(scene.gameDelegate.touchRaycaster.enabled);
        Assert.False(scene.uiManager.GameIntroGroup.activeSelf);
    }

    [Fact]
    public void HomeDuringATransitionIsIgnored()
    {
        StartPlaying();
        // With the raycaster off the game counts as mid-transition, so the Home tap must leave the
        // state at Playing.
        scene.gameDelegate.touchRaycaster.enabled = false;
        scene.uiManager.OnTapOnHomeButton();
        Assert.Equal(GameState.Playing, scene.gameManager.gameState);
    }
}
