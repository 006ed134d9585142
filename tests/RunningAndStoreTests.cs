/*
 * Plays the game through GameTest's scene and host to check behaviours that run on their own over
 * time, and the full-version purchase flow. Each test starts the scene and often builds a small
 * inactive object under the current location with Make. It switches that object on with TurnOn,
 * then drives frames with Host.Step or Host.Run and taps or drags at screen points. The purchase
 * tests fix the store's answer with Store.AnswerForTests before starting, then pass the parental
 * gate through AnswerGate, which reads the question shown on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using ZenraNia;

/// <summary>
/// The taxi, what runs by itself, lock and buy, parental control, elevator riders.
/// </summary>
public class RunningAndStoreTests : GameTest
{
    [Fact]
    public void TaxiWaitsOpenLeavesOnATapAndComesBack()
    {
        StartPlaying();
        TaxiController taxi = scene.taxi;
        // The taxi's resting x is the camera aspect times 2.2; with aspect 2 it waits at 4.4, and
        // both checks against it use two decimal places.
        float stop = scene.camera.aspect * 2.2f;
        Assert.True(taxi.isWaiting);
        Assert.Equal(stop, taxi.transform.localPosition.x, 2);
        Assert.True(Quaternion.Angle(Quaternion.Euler(-80, 0, 0), taxi.taxiTrunk.localRotation) < 0.1f);
        Assert.True(taxi.trunkCollider.enabled);

        // The tap lands 0.75 units above the taxi's origin. It must start the taxi, turn off the
        // trunk collider and play the door-closing clip through an AudioSource on the game
        // manager.
        Host.Tap(ScreenPoint(taxi.transform.position + new Vector3(0, 0.75f, 0)));
        Assert.False(taxi.isWaiting);
        Assert.False(taxi.trunkCollider.enabled);
        Assert.Contains(scene.gameManager.GetComponents<AudioSource>(), s => s.clip == scene.sceneSound.taxiClosesDoor);

        // After 3 seconds the taxi is past its stop with the door back at identity rotation. After
        // 6 seconds its x is below zero, and after 11.2 seconds in total it waits at the same stop
        // again.
        Host.Run(3f);
        Assert.True(taxi.transform.localPosition.x > stop);
        Assert.True(Quaternion.Angle(Quaternion.identity, taxi.taxiDoor.localRotation) < 0.1f);

        Host.Run(3f);
        Assert.True(taxi.transform.localPosition.x < 0);
        Host.Run(5.2f);
        Assert.True(taxi.isWaiting);
        Assert.Equal(stop, taxi.transform.localPosition.x, 2);
    }

    [Fact]
    public void SkiLiftChairsLoopOnTheirPathAndPauseWhileOff()
    {
        StartPlaying();
        Skilift lift = Make.Inactive("Skilift", ActualLocation.transform).AddComponent<Skilift>();
        lift.skiChairsGroup = Make.Object("Chairs", lift.transform).transform;
        Transform[] chairs = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            chairs[i] = Make.Object("Chair" + i, lift.skiChairsGroup).transform;
        }
        TurnOn(lift);
        // Ten seconds move every chair on by one place: chair 0 ends where chair 2 started, chair
        // 1 where chair 0 started, and chair 2 where chair 1 started, which is what the index (i +
        // 2) % 3 picks.
        Vector3[] start = System.Array.ConvertAll(chairs, c => c.position);

        Host.Run(10f);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(Vector3.Distance(start[(i + 2) % 3], chairs[i].position) < 0.05f);
        }

        // While the lift object is inactive, chair 0 must not move at all, and it must move again
        // within a second of being reactivated.
        lift.gameObject.SetActive(false);
        Vector3 paused = chairs[0].position;
        Host.Run(2f);
        Assert.Equal(paused, chairs[0].position);
        lift.gameObject.SetActive(true);
        Host.Run(1f);
        Assert.NotEqual(paused, chairs[0].position);
    }

    [Fact]
    public void PropsRotateEachFrameAndScrollWithTheGameSpeed()
    {
        StartPlaying();
        // The fan turns its own transform. The wheel has a target, so only the spokes turn and the
        // wheel itself keeps identity rotation.
        RotateOnUpdate fan = Make.Inactive("Fan", ActualLocation.transform).AddComponent<RotateOnUpdate>();
        fan.rotationDelta = new Vector3(0, 0, 2);
        RotateOnUpdate wheel = Make.Inactive("Wheel", ActualLocation.transform).AddComponent<RotateOnUpdate>();
        wheel.target = Make.Object("Spokes", wheel.transform).transform;
        wheel.rotationDelta = new Vector3(0, 3, 0);
        Renderer river = Make.Inactive("River", ActualLocation.transform).AddComponent<Renderer>();
        Material water = new Material("Water");
        river.sharedMaterial = water;
        river.gameObject.AddComponent<MaterialTextureOffset>();
        TurnOn(fan, wheel, river);

        float fanAngle = fan.transform.localEulerAngles.z;
        // Ten steps at 2 degrees about z add 20 to the fan angle read after TurnOn. The wheel is
        // checked against an absolute 36 degrees rather than an angle read before the steps.
        Host.Step(10);
        Assert.Equal(fanAngle + 20, fan.transform.localEulerAngles.z, 2);
        Assert.Equal(36f, wheel.target.localEulerAngles.y, 2);
        Assert.Equal(Quaternion.identity, wheel.transform.localRotation);
        Assert.Equal(Time.time * 0.2f, water.GetTextureOffset("_MainTex").x, 4);

        // TimeSpeed must bring the time scale to 0.5 within one step, even though it was forced to
        // 1 just before. One second of host time then advances Time.time by only 0.5, and the
        // river offset still tracks the scaled Time.time times 0.2.
        TimeSpeed speed = Make.Inactive("TimeSpeed", ActualLocation.transform).AddComponent<TimeSpeed>();
        TurnOn(speed);
        Time.timeScale = 1;
        Host.Step();
        Assert.Equal(0.5f, Time.timeScale);
        float time = Time.time;
        Host.Run(1f);
        Assert.Equal(time + 0.5f, Time.time, 3);
        Assert.Equal(Time.time * 0.2f, water.GetTextureOffset("_MainTex").x, 4);
    }

    [Fact]
    public void RandomWindowsSwitchOncePerSecond()
    {
        StartPlaying();
        // A fixed seed keeps the window sequence the same on every run.
        Random.InitState(7);
        RandomActivate facade = Make.Inactive("Facade", ActualLocation.transform).AddComponent<RandomActivate>();
        facade.Windows = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            facade.Windows[i] = Make.Inactive("Window" + i, facade.transform);
        }
        TurnOn(facade);
        Assert.True(Lit(facade).Count <= 1);

        int turnedOn = 0, turnedOff = 0;
        // Each of 20 seconds is checked in halves: nothing changes in the first half, and by the
        // end at most one window has turned on and at most one off. Over all 20 seconds at least 3
        // of each must happen, so a facade that never changes fails.
        for (int second = 0; second < 20; second++)
        {
            List<int> before = Lit(facade);
            Host.Run(0.5f);
            Assert.Equal(before, Lit(facade));
            Host.Run(0.5f);
            List<int> after = Lit(facade);
            int on = after.FindAll(w => !before.Contains(w)).Count, off = before.FindAll(w => !after.Contains(w)).Count;
            Assert.True(on <= 1 && off <= 1);
            turnedOn += on;
            turnedOff += off;
        }
        Assert.True(turnedOn >= 3 && turnedOff >= 3);
    }

    [Fact]
    public void OnlyWideScreensGetTheWideFieldOfView()
    {
        StartPlaying();
        // At the default screen size a new CameraFieldOfView leaves 60 degrees. After the screen
        // becomes 2436 by 1125, a second one sets 35 degrees as soon as it is added.
        Make.Object("Narrow", scene.camera.transform).AddComponent<CameraFieldOfView>();
        Assert.Equal(60f, scene.camera.fieldOfView);

        Host.SetScreenSize(2436, 1125);
        Make.Object("Wide", scene.camera.transform).AddComponent<CameraFieldOfView>();
        Assert.Equal(35f, scene.camera.fieldOfView);
    }

    [Fact]
    public void TitleIdlesWithSwitchingLightsAndFloatingElements()
    {
        // StartScene stays on the title instead of playing; one second in, exactly one of the two
        // light groups is active.
        StartScene();
        Host.Run(1f);
        GameTitleController title = scene.title;
        bool lights1 = title.backgroundLights1.activeSelf;
        Assert.NotEqual(lights1, title.backgroundLights2.activeSelf);

        // After 31 more steps the light groups have swapped. The floating elements are then
        // compared with closed forms in Time.time: the title's y swings 6 around 320, the play
        // button's x and y scales move oppositely by 0.02, and the spotlights turn by plus and
        // minus 35 times sin t.
        Host.Step(31);
        Assert.NotEqual(lights1, title.backgroundLights1.activeSelf);
        Assert.Equal(lights1, title.backgroundLights2.activeSelf);
        float t = Time.time;
        Assert.Equal(320 + 6 * Mathf.Cos(1.5f * t), title.vacationTransform.localPosition.y, 3);
        Assert.Equal(1 + 0.02f * Mathf.Cos(8 * t), title.buttonPlayTransform.localScale.x, 4);
        Assert.Equal(1 - 0.02f * Mathf.Cos(8 * t), title.buttonPlayTransform.localScale.y, 4);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 35 * Mathf.Sin(t)), title.spotLightLTransform.localRotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, -35 * Mathf.Sin(t)), title.spotLightRTransform.localRotation) < 0.1f);
    }

    [Fact]
    public void LockShowsInLockedPlacesAndHidesInFreeOnes()
    {
        StartPlaying();
        Assert.False(scene.lockFullVersion.gameObject.activeSelf);

        // Selector button 2 leads to the park, which shows the lock at full scale or larger and
        // hides the menu button. Button 1 leads to snow, which shows no lock and brings the menu
        // button back.
        GoTo(2);
        Assert.Same(scene.park, ActualLocation);
        Assert.True(scene.lockFullVersion.gameObject.activeSelf);
        Assert.True(scene.lockFullVersion.lockTransform.localScale.x >= 1f);
        Assert.False(scene.uiManager.MenuButton.activeSelf);

        GoTo(1);
        Assert.Same(scene.snow, ActualLocation);
        Assert.False(scene.lockFullVersion.gameObject.activeSelf);
        Assert.True(scene.uiManager.MenuButton.activeSelf);
    }

    [Fact]
    public void BuyingAsksTheGateThenTheStoreAndUnlocksOnlyWhenPaid()
    {
        // The store is set to refuse, with a fixed price string, before the game starts, so the
        // buy screen must show that exact text.
        Store.AnswerForTests(false, "1,99 €");
        StartPlaying();
        GoTo(2);
        CharacterProperty teen = scene.park.locationCharacters.Find(c => c.name == "ParkTeen");
        Vector3 before = teen.transform.position;
        // In the locked park a drag on the teen must leave it where it was.
        DragAndDrop(ScreenPoint(before + new Vector3(0, 0.8f, 0)), ScreenPoint(before + new Vector3(3, 1, 0)));
        Assert.Equal(before, teen.transform.position);
        scene.uiManager.ShowBuyScreen();
        Host.Run(0.6f);
        Assert.Equal("1,99 €", scene.buyScreen.buyButtonText.text);
        Assert.Equal(0f, scene.buyScreen.fullVersionScreenGroup.anchoredPosition.y, 1);

        // Buying opens the parental gate first, with a question of the form digit x digit = ?. A
        // right answer while the store refuses leaves the lock, the buy screen and at least one
        // hidden dock button.
        scene.buyScreen.OnBuyFullVersionTap();
        Assert.True(scene.uiController.parentalGate.gateWindow.activeSelf);
        Assert.Matches(@"^\d x \d = \?$", scene.uiController.parentalGate.questionText.text);
        AnswerGate(0);
        Host.Run(1f);
        Assert.False(scene.gameManager.appDefinition.isFullVersion);
        Assert.True(scene.buyScreen.gameObject.activeSelf);
        Assert.True(scene.lockFullVersion.gameObject.activeSelf);
        Assert.Contains(DockButtons(), b => !b.gameObject.activeSelf);

        // With the store now agreeing, the same steps unlock everything: every dock button shows,
        // the teen moves more than one unit when dragged, and location 4 has no lock.
        Store.AnswerForTests(true, "1,99 €");
        scene.buyScreen.OnBuyFullVersionTap();
        AnswerGate(0);
        Host.Run(1f);
        Assert.True(scene.gameManager.appDefinition.isFullVersion);
        Assert.False(scene.buyScreen.gameObject.activeSelf);
        Assert.False(scene.lockFullVersion.gameObject.activeSelf);
        Assert.All(DockButtons(), b => Assert.True(b.gameObject.activeSelf));
        DragAndDrop(ScreenPoint(before + new Vector3(0, 0.8f, 0)), ScreenPoint(before + new Vector3(3, 1, 0)));
        Assert.True(Vector3.Distance(before, teen.transform.position) > 1f);

        GoTo(4);
        Assert.False(scene.lockFullVersion.gameObject.activeSelf);
    }

    [Fact]
    public void AWrongGateAnswerBuysNothing()
    {
        Store.AnswerForTests(true, "1,99 €");
        StartPlaying();
        GoTo(2);
        scene.uiManager.ShowBuyScreen();
        scene.buyScreen.OnBuyFullVersionTap();
        // An answer one too high closes the gate at once. The later right answer then finds no
        // open gate and buys nothing, even though the store would agree.
        AnswerGate(1);
        Assert.False(scene.uiController.parentalGate.gateWindow.activeSelf);
        AnswerGate(0);
        Host.Run(1f);
        Assert.False(scene.gameManager.appDefinition.isFullVersion);
        Assert.True(scene.buyScreen.gameObject.activeSelf);
        Assert.True(scene.lockFullVersion.gameObject.activeSelf);
    }

    [Fact]
    public void ParentsButtonOpensParentalControlOnlyForTheRightAnswer()
    {
        StartPlaying();
        GameObject controlWindow = scene.uiController.parentalControl.controlWindow;
        scene.uiManager.OnTapOnParentalControlButton();
        Assert.True(scene.uiController.parentalGate.gateWindow.activeSelf);
        // An answer one below the product is wrong and keeps the control window shut; the next
        // right answer opens it and closes the gate.
        AnswerGate(-1);
        Assert.False(controlWindow.activeSelf);

        scene.uiManager.OnTapOnParentalControlButton();
        AnswerGate(0);
        Assert.True(controlWindow.activeSelf);
        Assert.False(scene.uiController.parentalGate.gateWindow.activeSelf);
    }

    [Fact]
    public void ElevatorRidersMoveWithItToItsPlace()
    {
        StartPlaying();
        // The seat sits 2 left and 9 toward the camera inside the elevator. It takes one seated
        // adult and parents that adult to itself, and ElevatorCaptorEvents links the seat back to
        // the elevator.
        ElevatorContent elevator = Make.Inactive("Elevator", ActualLocation.transform).AddComponent<ElevatorContent>();
        GameObject seatObject = Make.Object("Seat", elevator.transform, new Vector3(-2, 0, -9));
        CharacterCaptor seat = seatObject.AddComponent<CharacterCaptor>();
        seat.characterSpots = new[] { new CharacterCaptorSpot { characterAge = CharacterAge.Adult, characterState = CharacterState.Seated } };
        seat.transformParentWhenCaptured = seatObject.transform;
        seatObject.AddComponent<ElevatorCaptorEvents>().elevatorContent = elevator;
        GameObject seatTouch = Make.Object("SeatTouch", seatObject.transform);
        seatTouch.AddComponent<CharacterCaptorTouchDetector>().touchCollider = Make.Box(seatTouch, Vector3.one);
        Make.Box(seatObject, new Vector3(1, 0.4f, 1));
        TurnOn(elevator);
        CharacterProperty rider = scene.mother;
        // The mother is dragged from her fifth touch detector onto the seat and must be captured
        // by it.
        DragAndDrop(ScreenPoint(rider.touchDetectors[4]), ScreenPoint(seat));
        Assert.Same(rider.interactable, seat.characterCaptured);
        // While the player visits snow, the rider appears in the dock; back at location 0 she is
        // still parented to the seat.
        GoTo(1);
        scene.dockSlider.OpenDock();
        Host.Run(0.6f);
        Assert.True(rider.isCharacterInDock);
        scene.dockSlider.CloseDock(false);
        GoTo(0);
        Assert.Same(seatObject.transform, rider.transform.parent);

        // Moving the elevator to snow must carry the rider into snow's character list and
        // location, while the father, who is not seated, stays in the hotel.
        elevator.SetElevatorInLocation(scene.snow, scene.snow.transform);
        Assert.Same(scene.snow.transform, elevator.transform.parent);
        Assert.Contains(rider, scene.snow.locationCharacters);
        Assert.DoesNotContain(rider, scene.hotel.locationCharacters);
        Assert.Same(scene.snow, rider.characterLocation);
        Assert.Same(seatObject.transform, rider.transform.parent);
        Assert.Contains(scene.father, scene.hotel.locationCharacters);

        // Once released, the rider no longer follows the elevator and stays registered in snow.
        seat.ReleaseCapturedCharacter();
        elevator.SetElevatorInLocation(scene.park, scene.park.transform);
        Assert.DoesNotContain(rider, scene.park.locationCharacters);
        Assert.Contains(rider, scene.snow.locationCharacters);
        Assert.Same(scene.snow, rider.characterLocation);
    }

    private void GoTo(int selectorIndex)
    {
        // The selector is expanded before its button is tapped, and 6 seconds let the switch
        // finish before the caller checks the location.
        scene.locationSelector.Expand();
        scene.locationSelector.OnTapOnLocationButton(selectorIndex);
        Host.Run(6f);
    }

    private void AnswerGate(int offset)
    {
        // The question reads like 3 x 4 = ?, so splitting on spaces puts the factors at 0 and 2.
        // Offset 0 answers 12, while 1 or -1 give the wrong answers 13 or 11.
        string[] question = scene.uiController.parentalGate.questionText.text.Split(' ');
        scene.uiController.parentalGate.Answer(int.Parse(question[0]) * int.Parse(question[2]) + offset);
    }

    private CharacterSelectionButton[] DockButtons()
    {
        // Passing true also returns inactive buttons, so the tests can find hidden ones.
        return scene.dock.charactersGroup.GetComponentsInChildren<CharacterSelectionButton>(true);
    }

    private static List<int> Lit(RandomActivate facade)
    {
        // Indices come out in ascending order, so two snapshots can be compared directly with
        // Assert.Equal.
        List<int> lit = new List<int>();
        for (int i = 0; i < facade.Windows.Length; i++)
        {
            if (facade.Windows[i].activeSelf)
            {
                lit.Add(i);
            }
        }
        return lit;
    }
}
