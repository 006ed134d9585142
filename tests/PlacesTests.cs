/*
 * Checks moving between places, both by arrow buttons and by the place selector, along with camera
 * scrolling, place states and the day and night light knob. Helpers build extra places, arrows and
 * props straight into the running scene. Place registers a place as free, and TurnOn then
 * activates it after its fields are set. Travel taps an arrow and waits out the 1.2 s that one
 * move takes. Most assertions sample the camera, active flags, ambiance and analytics at set times
 * inside a move, so the Host.Run durations are part of what is being tested.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Changing places, the place selector, scrolling, place states, day and night.
/// </summary>
public class PlacesTests : GameTest
{
    /// <summary>
    /// A free place at height y, built inactive as the start builds its places: add its parts, then turn it on.
    /// </summary>
    private LocationController Place(string name, float y)
    {
        // Puts the place at x 60 and height y under the hotel's parent, so it sits beside the
        // built-in places.
        LocationController location = Make.Place(name, scene.hotel.transform.parent, 60, y);
        // Appending the place to freeLocations is what makes it a free place. Leaving this out
        // would leave the new place out of the UI manager's list.
        scene.uiManager.freeLocations = scene.uiManager.freeLocations.Append(location).ToArray();
        return location;
    }

    private LocationChangeButton Arrow(LocationController from, LocationController to)
    {
        // Puts the arrow 2.5 units right of the place's centre, at depth -10, so that ScreenPoint
        // can tap it. Its box is the tap target, and the SpriteRenderer child is the part the
        // back-arrow asserts check.
        GameObject arrow = Make.Object("ArrowTo" + to.name, from.transform, new Vector3(2.5f, 1, -10));
        Make.Box(arrow, new Vector3(0.5f, 0.5f, 0.1f));
        Make.Object("Sprite", arrow.transform).AddComponent<SpriteRenderer>();
        LocationChangeButton button = arrow.AddComponent<LocationChangeButton>();
        button.newLocation = to;
        return button;
    }

    private void Travel(LocationController to)
    {
        // The arrow is built on ActualLocation, the place the camera is in now, so Travel works
        // from wherever the test currently is.
        Host.Tap(ScreenPoint(Arrow(ActualLocation, to)));
        Host.Run(1.2f);
    }

    private static UnityEvent Event(UnityAction action)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(action);
        return unityEvent;
    }

    private int Played(AudioClip clip)
    {
        // Counts every source holding the clip, whether or not it is still playing.
        // SceneryTest.Played counts only playing sources.
        return scene.gameManager.GetComponents<AudioSource>().Count(source => source.clip == clip);
    }

    private static IDictionary<string, object> LastStay
    {
        // Reads the most recent TimeSpentInRoom event, the one posted when the last place was
        // left.
        get { return Analytics.postedEvents.Last(e => e.Key == "TimeSpentInRoom").Value; }
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares within 0.01 units, because camera and item positions come out of interpolation.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    private Transform CameraTransform
    {
        get { return scene.camera.transform; }
    }

    [Fact]
    public void AnArrowMovesToThePlaceAndEntersIt()
    {
        StartPlaying();
        bool entryEvent = false;
        LocationController pier = Place("Pier", 250);
        pier.visibleLocations = new[] { scene.snow };
        pier.locationEvents = new[] { Event(() => entryEvent = true) };
        pier.backLocationButton = Arrow(pier, scene.hotel);
        TurnOn(pier);
        // The sprite child of the back arrow. It should be hidden while the camera moves and shown
        // once the player has arrived.
        GameObject backArrow = pier.backLocationButton.GetComponentInChildren<SpriteRenderer>().gameObject;
        Interactable buoy = Make.Item("Buoy", pier.interactablesGroup, new Vector3(1, 0.5f, -8));
        buoy.gameObject.AddComponent<RespawnOnLocationEnter>().respawnLocation = pier;
        DisposableProperty disposable = buoy.gameObject.AddComponent<DisposableProperty>();
        TurnOn(buoy);
        // The buoy is disposed before the trip, so that entering the pier has to respawn it
        // through RespawnOnLocationEnter.
        disposable.Dispose();
        float hotelTime = Time.time;

        Host.Tap(ScreenPoint(Arrow(scene.hotel, pier)));
        // While the camera moves, taps and drags are shut off and the back arrow is hidden. The
        // asserts at the end check that all three come back.
        Assert.False(scene.gameDelegate.touchRaycaster.enabled);
        Assert.False(scene.gameDelegate.allowDrag);
        Assert.False(backArrow.activeSelf);
        Host.Run(0.5f);
        // Halfway through, the camera has to be between the hotel height and the pier height of
        // 250, not already at either end.
        Assert.InRange(CameraTransform.localPosition.y, 10, 250);
        Host.Run(0.7f);
        Near(pier.cameraPosition, CameraTransform.localPosition);
        Assert.Same(pier, ActualLocation);
        Assert.True(buoy.gameObject.activeSelf);
        Near(new Vector3(1, 0.5f, -8), buoy.transform.localPosition);
        Assert.True(entryEvent);
        // Entering the pier turns on the places in its visibleLocations, here snow, and turns off
        // the others.
        Assert.True(pier.gameObject.activeSelf && scene.snow.gameObject.activeSelf);
        Assert.False(scene.hotel.gameObject.activeSelf || scene.park.gameObject.activeSelf);
        Assert.True(backArrow.activeSelf);
        Assert.True(scene.uiManager.backLocationButton.activeSelf);
        Assert.Equal(pier.locationAmbiance, scene.sceneSound.ambianceSource.clip);
        Assert.True(scene.sceneSound.ambianceSource.loop);
        Assert.Equal(1, scene.sceneSound.ambianceSource.volume, 2);
        Assert.Equal("Hotel", LastStay["Location"]);
        // The hotel stay ends at the tap, so its time spent has to match the clock reading taken
        // just before the tap, to one decimal place.
        Assert.Equal(hotelTime, (float)LastStay["TimeSpent"], 1);
        Assert.True(scene.gameDelegate.touchRaycaster.enabled);
        Assert.True(scene.gameDelegate.allowDrag);

        LocationController cove = Place("Cove", 300);
        // Both camera distances are zero and the arrow sits on the left. With the duration
        // depending on distance, the move to the cove must still finish within 1.2 s.
        cove.locationMinCameraDistance = cove.locationMaxCameraDistance = 0;
        TurnOn(cove);
        LocationChangeButton toCove = Arrow(pier, cove);
        toCove.transform.localPosition = new Vector3(-2.5f, 1, -10);
        toCove.horizontalDurationDependsOnDistance = true;
        Host.Tap(ScreenPoint(toCove));
        Host.Run(1.2f);
        Assert.Same(cove, ActualLocation);
        Near(cove.cameraPosition, CameraTransform.localPosition);
        Assert.True(scene.gameDelegate.touchRaycaster.enabled);
    }

    [Fact]
    public void APlaceTappedWhileMovingIsIgnored()
    {
        StartPlaying();
        Host.Tap(ScreenPoint(Arrow(scene.hotel, scene.snow)));
        // Waits 0.3 s, so the move to snow is still under way when the selector is tapped.
        Host.Run(0.3f);
        scene.locationSelector.Expand();
        // Index 4 is tapped during the move and has to be ignored. After 3 s the camera is at snow
        // and the forest was never turned on.
        scene.locationSelector.OnTapOnLocationButton(4);
        Host.Run(3f);
        Assert.Same(scene.snow, ActualLocation);
        Assert.False(scene.forest.gameObject.activeSelf);
        Near(scene.snow.cameraPosition, CameraTransform.localPosition);
    }

    [Fact]
    public void BackButtonPansHomeBringsDockedCharactersBackAndCrossfadesAmbiance()
    {
        StartPlaying();
        LocationController pier = Place("Pier", 250);
        pier.visibleLocations = new[] { scene.snow };
        pier.backLocationButton = Arrow(pier, scene.hotel);
        pier.backLocationHorizontalMovement = Make.Object("Back", pier.transform).AddComponent<LocationChangeHorizontalMovement>();
        pier.backLocationHorizontalMovement.locationChangeButton = pier.backLocationButton;
        TurnOn(pier);
        Vector3 fatherAt = scene.father.transform.localPosition;
        float arrival = Time.time;
        Travel(pier);
        BoxCollider dockButton = scene.dockSlider.GetComponent<BoxCollider>();
        Host.Tap(ScreenPoint(dockButton.transform.TransformPoint(dockButton.center)));
        // Opens the dock, then drags 200 pixels to the right. That moves the camera to x -2, at
        // 100 pixels per unit, and docks the father.
        DragAndDrop(new Vector2(960, 900), new Vector2(1160, 900));
        Host.Run(1f);
        Assert.True(scene.father.isCharacterInDock);
        Assert.False(scene.snow.locationCharacters[0].isCharacterInDock);
        Assert.Equal(-2, CameraTransform.localPosition.x, 3);

        float leaving = Time.time;
        // Goes back to the hotel while the father is docked. The pan back to x 0 comes first: at
        // 0.25 s the camera is between -2 and 0 and the player is still at the pier.
        scene.uiManager.OnTapOnBackToButton();
        Assert.False(scene.gameDelegate.touchRaycaster.enabled);
        Host.Run(0.25f);
        Assert.InRange(CameraTransform.localPosition.x, -1.9f, -0.1f);
        Assert.Same(pier, ActualLocation);
        Host.Run(0.35f);
        // At 0.6 s the player is at the hotel and the dock has closed. The pier ambiance is still
        // on at a partial volume, so the crossfade is still running.
        Assert.Same(scene.hotel, ActualLocation);
        Assert.False(scene.dockSlider.dockOpened);
        Assert.Equal(pier.locationAmbiance, scene.sceneSound.ambianceSource.clip);
        Assert.InRange(scene.sceneSound.ambianceSource.volume, 0.05f, 0.95f);
        Host.Run(1.5f);
        // About 2.1 s after the tap, the hotel ambiance has taken over at full volume.
        Assert.Equal(scene.hotel.locationAmbiance, scene.sceneSound.ambianceSource.clip);
        Assert.Equal(1, scene.sceneSound.ambianceSource.volume, 2);
        Assert.False(scene.father.isCharacterInDock);
        Assert.Same(scene.hotel.transform, scene.father.transform.parent);
        // The docked father is put back under the hotel at the local position he had before the
        // trip.
        Near(fatherAt, scene.father.transform.localPosition);
        Assert.Equal("Pier", LastStay["Location"]);
        // The pier stay is timed from just before the trip until the back tap. The 0.5 s margin
        // absorbs frame timing.
        Assert.InRange((float)LastStay["TimeSpent"], leaving - arrival, leaving - arrival + 0.5f);
        Near(scene.hotel.cameraPosition, CameraTransform.localPosition);
        Assert.False(scene.uiManager.backLocationButton.activeSelf);
        Assert.True(scene.gameDelegate.touchRaycaster.enabled);
    }

    [Fact]
    public void SelectorMovesToTheTappedPlaceAndFoldsItself()
    {
        StartPlaying();
        LocationSelectorUIController selector = scene.locationSelector;
        selector.Expand();
        Host.Run(0.5f);
        // An expanded selector sits at x -290.
        Assert.Equal(-290, selector.selectorGroup.anchoredPosition.x, 1);
        Assert.True(selector.buttonSnow.interactable);
        // Tapping index 1, snow, folds the selector to x 320 and disables the snow button. It also
        // moves the arrow to -330, shows the curtain with a bus and sounds the horn once. About 2
        // s later the player is at snow.
        selector.OnTapOnLocationButton(1);
        Host.Run(0.5f);
        Assert.Equal(320, selector.selectorGroup.anchoredPosition.x, 1);
        Assert.False(selector.buttonSnow.interactable);
        Assert.Equal(-330, selector.arrow.anchoredPosition.x, 1);
        Assert.Equal(0, scene.sceneLocation.locationCurtain.localPosition.x, 1);
        Assert.True(scene.sceneLocation.curtainBuses[0].activeSelf);
        Assert.Equal(1, Played(scene.sceneSound.busHorn));
        Host.Run(2f);
        Assert.Same(scene.snow, ActualLocation);
        Near(scene.snow.cameraPosition, CameraTransform.localPosition);
        Assert.True(scene.gameDelegate.touchRaycaster.enabled);

        // While folded, the selector ignores a tap, so no move starts.
        selector.OnTapOnLocationButton(2);
        Assert.False(scene.sceneLocation.isMovingToNewLocation);
        selector.Expand();
        // Tapping the place the player is already in starts no move either.
        selector.OnTapOnLocationButton(1);
        Assert.False(scene.sceneLocation.isMovingToNewLocation);
        // Left untouched, the expanded selector stays open for 2.9 s and has folded back by 3.5 s,
        // with the toggle button usable again.
        Host.Run(2.9f);
        Assert.Equal(-290, selector.selectorGroup.anchoredPosition.x, 1);
        Host.Run(0.6f);
        Assert.Equal(320, selector.selectorGroup.anchoredPosition.x, 1);
        Assert.True(selector.buttonToggleSelector.interactable);
        Assert.Same(scene.snow, ActualLocation);
    }

    [Fact]
    public void DraggingAPlaceScrollsTheCameraWithinItsRangeAndHeight()
    {
        StartPlaying();
        LocationController pier = Place("Pier", 250);
        LocationCameraVerticalMovement height = pier.locationNavigation.gameObject.AddComponent<LocationCameraVerticalMovement>();
        height.minCameraHorizontalPosition = -2;
        height.verticalPositionOnMin = 254;
        height.maxCameraHorizontalPosition = 2;
        height.verticalPositionOnMax = 256;
        pier.locationEvents = new[] { Event(height.OnLocationEntered) };
        TurnOn(pier);
        Travel(pier);

        // Dragging 100 pixels right moves the camera 1 unit left, to x -1.
        // LocationCameraVerticalMovement then sets the height linearly between 254 at x -2 and 256
        // at x 2, so y = 254 + (-1 + 2) / 4 × 2 = 254.5.
        DragAndDrop(new Vector2(960, 900), new Vector2(1060, 900));
        Assert.Equal(-1, CameraTransform.localPosition.x, 3);
        Assert.Equal(254.5f, CameraTransform.localPosition.y, 3);
        // A 400-pixel drag would reach x -4, but the camera is clamped at locationMinScroll, and
        // the height stops at its value for the minimum, 254.
        DragAndDrop(new Vector2(960, 900), new Vector2(1360, 900));
        Assert.Equal(pier.locationMinScroll, CameraTransform.localPosition.x, 3);
        Assert.Equal(254, CameraTransform.localPosition.y, 3);

        scene.uiManager.ShowBuyScreen();
        GameObject storeScreen = scene.buyScreen.Background.gameObject;
        storeScreen.AddComponent<FullVersionScrollNavigation>();
        // A drag delta of -150 pixels on the store screen scrolls the place 1.5 units right of the
        // minimum. The height still follows 255 + x / 2.
        ExecuteEvents.Execute(storeScreen, new PointerEventData { delta = new Vector2(-150, 0) }, ExecuteEvents.dragHandler);
        Assert.Equal(pier.locationMinScroll + 1.5f, CameraTransform.localPosition.x, 3);
        Assert.Equal(255 + CameraTransform.localPosition.x / 2, CameraTransform.localPosition.y, 3);
    }

    private LocationStatesController StatesSelector()
    {
        // The selector is built inactive under the camera, so all its fields are filled before
        // anything runs.
        LocationStatesController selector = Make.Inactive("StatesSelector", CameraTransform).AddComponent<LocationStatesController>();
        // Fills every public field that is not an int with a fresh child. The child goes in as a
        // GameObject, as its Transform, or with a new SpriteRenderer for any other field type.
        foreach (FieldInfo field in typeof(LocationStatesController).GetFields().Where(f => f.FieldType != typeof(int)))
        {
            GameObject part = Make.Object(field.Name, selector.transform);
            // The (object) cast gives the conditional operator a common type. Without it,
            // Transform and SpriteRenderer have none and the line would not compile.
            field.SetValue(selector, field.FieldType == typeof(GameObject) ? part
                : field.FieldType == typeof(Transform) ? (object)part.transform : part.AddComponent<SpriteRenderer>());
        }
        return selector;
    }

    [Fact]
    public void CourtStateHidesTheOldPiecesThenShowsTheNewOnes()
    {
        StartPlaying();
        LocationController court = Place("Court", 250);
        LocationStateSportCourt sport = court.gameObject.AddComponent<LocationStateSportCourt>();
        // Gives each public Transform field of LocationStateSportCourt its own child of the court.
        foreach (FieldInfo field in typeof(LocationStateSportCourt).GetFields().Where(f => f.FieldType == typeof(Transform)))
        {
            field.SetValue(sport, Make.Object(field.Name, court.transform).transform);
        }
        sport.volleyballCourt.localPosition = new Vector3(0, -0.2f, 6.9f);
        LocationStatesController selector = StatesSelector();
        TurnOn(court, selector);

        // Picks state 1 while the player is elsewhere, and the second icon turns white at once.
        // The court then shows that state's layout on arrival, with basketballCourtLeft turned 90
        // degrees.
        selector.OnTapOnState(1);
        Assert.Equal(Color.white, selector.selectorIcon_2.color);
        Host.Run(3f);
        Travel(court);
        Assert.Equal(90, Quaternion.Angle(Quaternion.identity, sport.basketballCourtLeft.localRotation), 1);

        selector.OnTapOnState(1);
        // Picking the same state again changes nothing: after 0.9 s the volleyball court is still
        // at z 6.9.
        Host.Run(0.9f);
        Assert.Equal(6.9f, sport.volleyballCourt.localPosition.z, 2);
        // Within 0.7 s, state 2 moves the volleyball court to z 0, turns the basketball and
        // football pieces back to identity and fades the second icon to 0.2 alpha.
        selector.OnTapOnState(2);
        Host.Run(0.7f);
        Assert.Equal(0, sport.volleyballCourt.localPosition.z, 2);
        Assert.Equal(0, Quaternion.Angle(Quaternion.identity, sport.basketballCourtLeft.localRotation), 1);
        Assert.Equal(0, Quaternion.Angle(Quaternion.identity, sport.footballSecondHalf.localRotation), 1);
        Assert.Equal(new Color(0, 0, 0, 0.2f), selector.selectorIcon_2.color);

        Host.Run(1.5f);
        selector.OnTapOnState(1);
        Host.Run(1f);
        // After a 1.5 s pause, state 1 brings the volleyball net to full scale with the court at y
        // 0.
        Near(Vector3.one, sport.volleyballNet.localScale);
        Assert.Equal(0, sport.volleyballCourt.localPosition.y, 2);
    }

    /// <summary>
    /// A lamp whose light shows at night, a parasol shown by day and an owl, built by day.
    /// </summary>
    private OwlNightSound NightProps(Transform place)
    {
        // The lamp starts inactive, and TurnOn activates it last, after its reaction components
        // and targets are set.
        GameObject lamp = Make.Inactive("Lamp", place);
        lamp.AddComponent<AmbientLightReaction>().target = Make.Inactive("Light", lamp.transform);
        lamp.AddComponent<AmbientLightDisable>().target = Make.Object("Parasol", lamp.transform);
        OwlNightSound owl = lamp.AddComponent<OwlNightSound>();
        owl.owlSounds = new[] { new AudioClip("Hoot") };
        // An average delay of 1 s between hoots keeps the owl checks short. The following waits,
        // 1.6 s and 2.5 s, are sized from it.
        owl.averageDelay = 1;
        TurnOn(owl);
        return owl;
    }

    private void DragKnob(float dx)
    {
        GameObject knob = scene.ambientLightSelector.sliderKnob.gameObject;
        PointerEventData eventData = new PointerEventData { position = new Vector2(1700, 200) };
        // Begin-drag needs a press raycast on the knob with its world position. Without that, the
        // drag handlers would have no knob to move.
        eventData.pointerPressRaycast = new RaycastResult { gameObject = knob, worldPosition = knob.transform.position };
        ExecuteEvents.Execute(knob, eventData, ExecuteEvents.beginDragHandler);
        eventData.delta = new Vector2(dx, 0);
        // Position and delta advance together, so the single drag event moves the knob by exactly
        // dx pixels.
        eventData.position += eventData.delta;
        ExecuteEvents.Execute(knob, eventData, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(knob, eventData, ExecuteEvents.endDragHandler);
    }

    [Fact]
    public void LightKnobSetsTheHourAndNightTurnsLampsOnAndOwlsCalling()
    {
        StartPlaying();
        OwlNightSound owl = NightProps(scene.hotel.transform);
        GameObject light = owl.GetComponent<AmbientLightReaction>().target, parasol = owl.GetComponent<AmbientLightDisable>().target;
        AmbientLight ambient = scene.ambientLight;
        RectTransform knob = scene.ambientLightSelector.sliderKnobTransform;
        scene.ambientLightSelector.Expand();
        Host.Run(0.5f);

        // The knob starts at -101 and ends at 64 after 165 pixels. That is past the night
        // threshold: the lamp light comes on, the parasol hides and the ambient, glow, sea and
        // sunbeam values switch to the expected night values.
        DragKnob(165);
        Assert.Equal(64, knob.localPosition.x, 2);
        Assert.Equal(0.325f, RenderSettings.ambientLight.r, 3);
        Assert.Equal(0.475f, RenderSettings.ambientLight.b, 3);
        Assert.Equal(0.75f, ambient.glowMaterial.GetColor("_TintColor").a, 3);
        Assert.Equal(1.775f, ambient.seaMaterial.GetFloat("_Light"), 3);
        Assert.Equal(0.0275f, ambient.outdoorSunbeams[0].startColor.a, 4);
        Assert.True(light.activeSelf);
        Assert.False(parasol.activeSelf);
        Host.Run(1.6f);
        Assert.True(Played(owl.owlSounds[0]) > 0);

        // The knob stops at 119: 64 + 300 would be 364. Dragging -500 then clamps at -101, the day
        // end, where the ambient colour is white again.
        DragKnob(300);
        Assert.Equal(119, knob.localPosition.x, 2);
        Assert.Equal(0.3f, RenderSettings.ambientLight.b, 3);
        DragKnob(-500);
        Assert.Equal(-101, knob.localPosition.x, 2);
        Assert.True(Color.white == RenderSettings.ambientLight);
        Assert.False(light.activeSelf);
        Assert.True(parasol.activeSelf);
        int hoots = Played(owl.owlSounds[0]);
        Host.Run(2.5f);
        // By day the owl starts no new hoots, so the count of sources holding its clip stays the
        // same for 2.5 s.
        Assert.Equal(hoots, Played(owl.owlSounds[0]));
        // The light selector closes on its own and is still sliding at -224. One second later it
        // is folded at x 70, and the knob takes no more raycasts.
        Assert.Equal(-224, scene.ambientLightSelector.sliderGroup.anchoredPosition.x, 1);
        Host.Run(1f);
        Assert.Equal(70, scene.ambientLightSelector.sliderGroup.anchoredPosition.x, 1);
        Assert.False(scene.ambientLightSelector.sliderKnob.raycastTarget);
    }

    [Fact]
    public void APlaceEnteredAtNightHasItsLampsOnAndOwlsCalling()
    {
        StartPlaying();
        // The props are built on snow, which is not the current place, and night is set while the
        // player is still at the hotel.
        OwlNightSound owl = NightProps(scene.snow.transform);
        scene.ambientLightSelector.Expand();
        DragKnob(300);
        scene.locationSelector.Expand();
        // The lamps and the owl are only checked after the player enters snow, so the night state
        // has to be applied on entry rather than only when the knob moves.
        scene.locationSelector.OnTapOnLocationButton(1);
        Host.Run(2.5f);
        Assert.True(owl.GetComponent<AmbientLightReaction>().target.activeSelf);
        Assert.False(owl.GetComponent<AmbientLightDisable>().target.activeSelf);
        Assert.True(Played(owl.owlSounds[0]) > 0);
    }
}
