/*
 * Builds small scenes inside the current location from items, characters, seats and vending
 * machines, then drives them with simulated drags to check how drops are resolved. Helper
 * factories create seats with one spot per character age, wearables, cube-shaped machines and
 * disposable bottles. Objects are built first, configured and then passed to TurnOn, so every
 * field is set before they take part. The checks cover touch-event effects on a dragged item,
 * seating and unseating, wearing on head, face and hand, refusing unsuitable drops, item busy
 * states, camera edge scrolling, choosing the nearest receiver and seat-driven animations.
 * TestRide gives seats an attraction whose ride is a one-second DOTween sequence.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>
/// Drag and drop an item, seat a character, wear and hold; then the drop, receiver and captor rules.
/// </summary>
public class HandsOnTests : GameTest
{
    [Fact]
    public void DraggedItemRunsItsTouchEventsFollowsTheFingerAndStaysWhereDropped()
    {
        StartPlaying();
        Interactable toy = Item("Toy", new Vector3(0, 1, -10));
        // Every touch-event component sits on one toy, so a single drag checks them all: a looping
        // sound, a sound repeated every 0.5 s, particles, a moved child, a rotated child, collider
        // and kinematic toggles, and a drink refill.
        var squeak = toy.gameObject.AddComponent<PlaySoundOnTouchEvent>();
        squeak.clip = new AudioClip("Squeak");
        squeak.playInLoop = true;
        var rattle = toy.gameObject.AddComponent<PlaySoundWhileTouchEvent>();
        rattle.clip = new AudioClip("Rattle");
        rattle.delayBetweenReps = 0.5f;
        var sparkles = toy.gameObject.AddComponent<ShowParticlesOnTouchEvent>();
        sparkles.particles = Make.Particles("Sparkles", toy.transform);
        var wheel = toy.gameObject.AddComponent<MoveOnTouchEvents>();
        wheel.target = Make.Object("Wheel", toy.view.transform).transform;
        wheel.endPosition = Vector3.up;
        var propeller = toy.gameObject.AddComponent<RotateOnTouchEvents>();
        propeller.target = Make.Object("Propeller", toy.view.transform).transform;
        propeller.endRotation = new Vector3(0, 0, 90);
        toy.gameObject.AddComponent<ToggleColliderOnTouchEvent>().target = toy.betweenInteractablesCollider;
        var kinematic = toy.gameObject.AddComponent<ToggleKinematicOnTouchEvent>();
        kinematic.kinematicOnTouchStart = kinematic.kinematicOnTouchEnd = true;
        var drink = toy.gameObject.AddComponent<DrinkableProperty>();
        drink.drinkAmountOnStart = 20;
        toy.gameObject.AddComponent<RefillDrinkOnTouch>();
        TurnOn(toy);
        Assert.False(sparkles.particles.isPlaying);

        Vector3 camera = scene.camera.transform.position;
        // The camera distance is recorded to show that dragging moves the toy across the screen
        // without changing its depth.
        float distance = Vector3.Distance(camera, toy.transform.position);
        Vector2 drop = ScreenPoint(toy) + new Vector2(300, -100);
        DragTo(ScreenPoint(toy), drop);
        // Single asserts that exactly one source plays the squeak; the refill raises the drink
        // from its starting 20 to 100.
        AudioSource squeakSource = Playing(squeak.clip).Single();
        Assert.True(squeakSource.loop);
        Assert.True(sparkles.particles.isPlaying);
        Assert.True(wheel.target.localPosition.y > 0);
        Assert.True(propeller.target.localEulerAngles.z > 0);
        Assert.False(toy.betweenInteractablesCollider.enabled);
        Assert.Equal(100f, drink.drinkAmount);
        // Holding 0.6 s with a 0.5 s delay between repeats leaves two rattle sources playing.
        HoldDrag(drop, 0.6f);
        Assert.Equal(2, Playing(rattle.clip).Count());

        Host.Release();
        Host.Run(1f);
        // Release stops the looping squeak and clears its loop flag, while the two rattles keep
        // playing and every moved, rotated or toggled part is back at rest.
        Assert.False(squeakSource.isPlaying);
        Assert.False(squeakSource.loop);
        Assert.Equal(2, Playing(rattle.clip).Count());
        Assert.False(sparkles.particles.isPlaying);
        Assert.Equal(Vector3.zero, wheel.target.localPosition);
        Assert.Equal(Quaternion.identity, propeller.target.localRotation);
        Assert.True(toy.betweenInteractablesCollider.enabled);
        // Because kinematicOnTouchEnd is true the toy stays kinematic, so it remains at the drop
        // point at the recorded camera distance.
        Assert.True(toy.interactableRigidbody.isKinematic);
        Assert.True(Vector2.Distance(drop, ScreenPoint(toy)) < 1);
        Assert.Equal(distance, Vector3.Distance(camera, toy.transform.position), 4);
    }

    [Fact]
    public void DroppedKidIsSeatedAndDraggingTheSeatPullsItOut()
    {
        StartPlaying();
        // The seat has an Adult and a Kid spot, and deltaOnReleasing moves a released character 2
        // units toward the camera along z.
        CharacterCaptor seat = Seat(new Vector3(1.5f, 0.4f, -9), CharacterAge.Adult, CharacterAge.Kid);
        seat.deltaOnReleasing = new Vector3(0, 0, -2);
        var swing = seat.gameObject.AddComponent<ForestSwing>();
        swing.swingView = Make.Object("SwingView", seat.transform).transform;
        var rail = seat.gameObject.AddComponent<ToggleCollidersOnCharacterCaptorEvent>();
        rail.colliderActiveWhenCaptured = Make.Box(Make.Object("Rail", seat.transform, Vector3.up), Vector3.one * 0.1f);
        CharacterProperty kid = Character("Kid", new Vector3(-1.5f, 0, -9), CharacterAge.Kid);
        TurnOn(seat, kid);

        // Dropping the kid captures it in the Kid spot: Seated state, parented under
        // transformParentWhenCaptured at (0, 0.1, 0) turned 180 degrees, rail collider on and one
        // capture sound played.
        DragAndDrop(ScreenPoint(kid.touchDetectors[4]), ScreenPoint(seat));
        Assert.Same(seat, kid.characterCaptor);
        Assert.Equal(CharacterState.Seated, kid.stateController.characterState);
        Assert.Same(seat.transformParentWhenCaptured, kid.transform.parent);
        Assert.Equal(new Vector3(0, 0.1f, 0), kid.transform.localPosition);
        Assert.Equal(180f, kid.transform.localEulerAngles.y, 2);
        Assert.True(rail.colliderActiveWhenCaptured.enabled);
        Assert.Single(Playing(scene.sceneSound.characterCaptured));
        Host.Run(0.5f);
        // Half a second after capture the swing view has tilted to -40 degrees about x.
        Assert.True(Quaternion.Angle(Quaternion.Euler(-40, 0, 0), swing.swingView.localRotation) < 1);

        // Dragging the seat pulls the kid out; its depth must match the seated position moved by
        // deltaOnReleasing, measured as distance from the camera.
        Vector3 released = kid.transform.position + seat.deltaOnReleasing;
        Vector3 camera = scene.camera.transform.position;
        Vector2 away = ScreenPoint(new Vector3(-1, 1, -10));
        DragTo(ScreenPoint(seat), away);
        Assert.Null(seat.characterCaptured);
        Assert.Null(kid.characterCaptor);
        Assert.Equal(CharacterState.Idle, kid.stateController.characterState);
        Assert.Equal(Vector3.Distance(camera, released), Vector3.Distance(camera, kid.transform.position), 3);
        Assert.True(Vector2.Distance(away, ScreenPoint(kid)) < 1);
        Assert.False(rail.colliderActiveWhenCaptured.enabled);
        Host.Release();
        Host.Step();
        // The kid is reparented to the location only after release and one step, and stays under
        // the finger.
        Assert.Same(ActualLocation.transform, kid.transform.parent);
        Assert.True(Vector2.Distance(away, ScreenPoint(kid)) < 1);
    }

    [Fact]
    public void BabyWithoutASpotIsNotSeated()
    {
        StartPlaying();
        CharacterCaptor seat = Seat(new Vector3(1.5f, 0.4f, -9), CharacterAge.Kid);
        CharacterProperty baby = Character("Baby", new Vector3(-1.5f, 0, -9), CharacterAge.Baby);
        TurnOn(seat, baby);

        // The seat has only a Kid spot, so the baby is refused and stays in the location where it
        // was dropped.
        DragAndDrop(ScreenPoint(baby.touchDetectors[4]), ScreenPoint(seat));
        Assert.Null(seat.characterCaptured);
        Assert.Null(baby.characterCaptor);
        Assert.Equal(CharacterState.Idle, baby.stateController.characterState);
        Assert.Same(ActualLocation.transform, baby.transform.parent);
        Assert.True(Vector2.Distance(ScreenPoint(seat), ScreenPoint(baby)) < 1);
    }

    [Fact]
    public void WearablesGoOnHeadFaceAndHandSwapAndComeOffWithTheHand()
    {
        StartPlaying();
        CharacterProperty kid = Character("Kid", new Vector3(0, 0, -9), CharacterAge.Kid);
        WearableProperty cap = Wearable("Cap", -2), glasses = Wearable("Glasses", -1), ball = Wearable("Ball", 1), hat = Wearable("Hat", 2);
        TurnOn(kid, cap, glasses, ball, hat);

        // As used here, touch detector 2 is the head, 3 the face and 0 the left hand; a held
        // ball's own touch detector is switched off.
        Wear(cap, kid.touchDetectors[2]);
        Wear(glasses, kid.touchDetectors[3]);
        Wear(ball, kid.touchDetectors[0]);
        Assert.Same(kid.containerHead, cap.transform.parent);
        Assert.Equal(Vector3.zero, cap.transform.localPosition);
        Assert.Same(kid.containerHead, glasses.transform.parent);
        Assert.Same(glasses, kid.faceInteractable);
        Assert.Same(kid.containerHandL, ball.transform.parent);
        Assert.False(ball.interactable.touchDetector.activeSelf);

        // A hat on the occupied head replaces the cap, which goes back to interactablesGroup with
        // gravity on.
        Wear(hat, kid.touchDetectors[2]);
        Assert.Same(hat, kid.headInteractable);
        Assert.Same(kid.containerHead, hat.transform.parent);
        Assert.Same(ActualLocation.interactablesGroup, cap.transform.parent);
        Assert.True(cap.interactable.interactableRigidbody.useGravity);

        Vector2 away = ScreenPoint(new Vector3(2, 1, -10));
        // Dragging the left hand takes the ball off and leaves it under the finger, while the kid
        // stays at (0, 0, -9).
        DragAndDrop(ScreenPoint(kid.touchDetectors[0]), away);
        Assert.Null(kid.leftHandInteractable);
        Assert.Same(ActualLocation.interactablesGroup, ball.transform.parent);
        Assert.True(ball.interactable.touchDetector.activeSelf);
        Assert.True(Vector2.Distance(away, ScreenPoint(ball)) < 1);
        Assert.Equal(new Vector3(0, 0, -9), kid.transform.position);
    }

    [Fact]
    public void NonWearableDroppedOnACharacterIsRefused()
    {
        StartPlaying();
        CharacterProperty kid = Character("Kid", new Vector3(0, 0, -9), CharacterAge.Kid);
        Interactable stone = Item("Stone", new Vector3(-2, 0.5f, -11));
        TurnOn(kid, stone);

        Vector2 head = ScreenPoint(kid.touchDetectors[2]);
        // A plain item has no WearableProperty, so the head refuses it and it falls under gravity
        // from the drop point.
        DragAndDrop(ScreenPoint(stone), head);
        Assert.Null(kid.headInteractable);
        Assert.Same(ActualLocation.interactablesGroup, stone.transform.parent);
        Assert.True(stone.interactableRigidbody.useGravity);
        Assert.True(Vector2.Distance(head, ScreenPoint(stone)) < 1);
    }

    [Fact]
    public void ItemJumpingHomeIsBusyAndNothingIsDraggedWhileDraggingIsOff()
    {
        StartPlaying();
        Vector3 home = new Vector3(0, 1, -10);
        Interactable toy = Item("Toy", home);
        toy.view.transform.localRotation = Quaternion.Euler(0, 30, 0);
        toy.gameObject.AddComponent<BackToPositionAndRotationOnDropTouchEvent>();
        TurnOn(toy);
        Vector2 start = ScreenPoint(toy), up = start + new Vector2(0, 250);

        // The first drop sends the toy back home; the next drag starts at once and is expected not
        // to take it, so one step after release it is home with its 30 degree view.
        DragAndDrop(start, start - new Vector2(400, 150));
        DragTo(ScreenPoint(toy), up);
        HoldDrag(up, 0.6f);
        Host.Release();
        Host.Step();
        Assert.True(Vector3.Distance(home, toy.transform.position) < 0.001f);
        Assert.Equal(30f, toy.view.transform.eulerAngles.y, 2);

        // With allowDrag false the same drag leaves the toy at home.
        scene.gameDelegate.allowDrag = false;
        DragTo(start, up);
        Assert.True(Vector3.Distance(home, toy.transform.position) < 0.001f);
    }

    [Fact]
    public void ItemHeldAtTheScreenEdgeScrollsTheCameraAfterHalfASecond()
    {
        StartPlaying();
        Interactable toy = Item("Toy", new Vector3(0, 1, -10));
        TurnOn(toy);
        Transform camera = scene.camera.transform;

        // Holding at x = 60 px scrolls nothing for 0.4 s, has started by 0.6 s and after 3 s more
        // is clamped at locationMinScroll, the toy still under the finger.
        Vector2 edge = new Vector2(60, ScreenPoint(toy).y);
        DragTo(ScreenPoint(toy), edge);
        HoldDrag(edge, 0.4f);
        Assert.Equal(0f, camera.localPosition.x);
        HoldDrag(edge, 0.2f);
        Assert.True(camera.localPosition.x < 0);
        HoldDrag(edge, 3f);
        Assert.Equal(ActualLocation.locationMinScroll, camera.localPosition.x, 4);
        Host.Release();
        Host.Step();
        Assert.True(Vector2.Distance(edge, ScreenPoint(toy)) < 1);
    }

    [Fact]
    public void DropGoesToTheNearestReceiverThatTakesItAndAnUntakenItemStaysWithItsDropLook()
    {
        StartPlaying();
        CharacterCaptor near = Seat(new Vector3(1.5f, 0.4f, -10), CharacterAge.Kid);
        Vector3 behind = near.transform.position - scene.camera.transform.position;
        // The far seat lies 2 units behind the near one along the camera ray, so one screen point
        // covers both; the second kid goes to the far seat because the near one is taken.
        CharacterCaptor far = Seat(near.transform.position + behind.normalized * 2, CharacterAge.Kid);
        CharacterProperty kid = Character("Kid", new Vector3(-1.5f, 0, -9), CharacterAge.Kid);
        CharacterProperty other = Character("Other", new Vector3(-0.5f, 0, -9), CharacterAge.Kid);
        Interactable toy = Item("Toy", new Vector3(-2, 1.5f, -11));
        // Starting under a Shelf shows that an untaken drop moves the toy to interactablesGroup,
        // applies scaleOnDrop and rotationOnDrop, and frees its rigidbody.
        toy.transform.SetParent(Make.Object("Shelf", ActualLocation.transform).transform);
        toy.scaleOnDrop = Vector3.one * 0.5f;
        toy.rotationOnDrop = new Vector3(0, 90, 0);
        TurnOn(near, far, kid, other, toy);

        DragAndDrop(ScreenPoint(kid.touchDetectors[4]), ScreenPoint(near));
        Assert.Same(near, kid.characterCaptor);
        Assert.Null(far.characterCaptured);
        DragAndDrop(ScreenPoint(other.touchDetectors[4]), ScreenPoint(near));
        Assert.Same(kid.interactable, near.characterCaptured);
        Assert.Same(far, other.characterCaptor);

        DragAndDrop(ScreenPoint(toy), ScreenPoint(new Vector3(-1, 1, -11)));
        Assert.Same(ActualLocation.interactablesGroup, toy.transform.parent);
        Assert.Equal(Vector3.one * 0.5f, toy.view.transform.localScale);
        Assert.Equal(90f, toy.view.transform.localEulerAngles.y, 2);
        Assert.True(toy.interactableRigidbody.useGravity);
        Assert.False(toy.interactableRigidbody.isKinematic);
    }

    [Fact]
    public void ReceiverForgetsAnItemThatLeftItOrThatANearerReceiverTook()
    {
        StartPlaying();
        Vector3 nearPosition = new Vector3(1.5f, 1, -10);
        Vector3 behind = nearPosition - scene.camera.transform.position;
        VendingMachineReactionReceiver near = Machine(nearPosition, 0.5f);
        // The far machine, 3 units behind the near one along the camera ray, is bigger so it can
        // be hit beside the near machine.
        VendingMachineReactionReceiver far = Machine(nearPosition + behind.normalized * 3, 2f);
        Interactable first = Bottle(-2), second = Bottle(-1);
        TurnOn(near, far, first, second);

        // Hovering over the near machine and moving away before release must leave the bottle
        // active, since the machine forgets it.
        DragTo(ScreenPoint(first), ScreenPoint(near));
        Host.Move(ScreenPoint(new Vector3(-1, 0.5f, -10)));
        Host.Step();
        Host.Release();
        Host.Step();
        Assert.True(first.gameObject.activeSelf);

        DragAndDrop(ScreenPoint(second), ScreenPoint(near));
        Assert.False(second.gameObject.activeSelf);
        // A point 0.8 units right of the far machine lies inside its 2-unit box but outside the
        // near 0.5-unit one, so only the far machine takes the bottle.
        DragAndDrop(ScreenPoint(first), ScreenPoint(far.transform.position + Vector3.right * 0.8f));
        Assert.False(first.gameObject.activeSelf);
    }

    [Fact]
    public void SeatEventsRockRideAndCarryOnlyWhileSeated()
    {
        StartPlaying();
        CharacterCaptor seat = Seat(new Vector3(0, 0.4f, -9), CharacterAge.Kid);
        seat.deltaOnReleasing = Vector3.left;
        var chair = seat.gameObject.AddComponent<RockingChair>();
        chair.rockingChairView = Make.Object("ChairView", seat.transform).transform;
        var ride = Make.Object("Ride", seat.transform).AddComponent<TestRide>();
        ride.seats = new[] { seat.gameObject.AddComponent<AttractionSeat>() };
        ride.seats[0].attraction = ride;
        var elevator = Make.Object("Elevator", ActualLocation.transform).AddComponent<ElevatorContent>();
        seat.gameObject.AddComponent<ElevatorCaptorEvents>().elevatorContent = elevator;
        CharacterProperty kid = Character("Kid", Vector3.zero, CharacterAge.Kid);
        // Setting characterCaptor before TurnOn starts the kid already seated, without a drag.
        kid.characterCaptor = seat;
        TurnOn(seat, kid);

        Host.Run(0.3f);
        // A seated kid rocks the chair to 10 degrees by 0.3 s and has started two one-second laps
        // by 1.3 s.
        Assert.True(Quaternion.Angle(Quaternion.Euler(10, 0, 0), chair.rockingChairView.localRotation) < 1);
        Host.Run(1f);
        Assert.Equal(2, ride.laps);
        elevator.SetElevatorInLocation(scene.snow, scene.snow.transform);
        Assert.Same(scene.snow, kid.characterLocation);
        Assert.Contains(kid, scene.snow.locationCharacters);

        Vector3 seated = kid.transform.position;
        // Moving the kid releases it: Idle, parented to the location, shifted by deltaOnReleasing
        // and removed from the snow location it rode to.
        kid.MoveToNewLocation(ActualLocation);
        Assert.Null(seat.characterCaptured);
        Assert.Equal(CharacterState.Idle, kid.stateController.characterState);
        Assert.Same(ActualLocation.transform, kid.transform.parent);
        Assert.Equal(seated + Vector3.left, kid.transform.position);
        Assert.DoesNotContain(kid, scene.snow.locationCharacters);
        Host.Run(2f);
        // Once unseated the ride may finish its lap but not start more, the chair settles back and
        // the elevator no longer carries the kid.
        Assert.True(ride.laps <= 3);
        Assert.True(Quaternion.Angle(Quaternion.identity, chair.rockingChairView.localRotation) < 0.1f);
        elevator.SetElevatorInLocation(scene.park, scene.park.transform);
        Assert.Same(ActualLocation, kid.characterLocation);
    }

    [Fact]
    public void SeatedCharacterHoldsItemsByTheSeatsRulesAndALimbDragFreesIt()
    {
        StartPlaying();
        CharacterCaptor seat = Seat(new Vector3(0, 0.4f, -9), CharacterAge.Kid);
        CharacterProperty kid = Character("Kid", Vector3.zero, CharacterAge.Kid);
        kid.characterCaptor = seat;
        WearableProperty ball = Wearable("Ball", -2), cap = Wearable("Cap", -1), bat = Wearable("Bat", 1);
        TurnOn(seat, kid, ball, cap, bat);

        // Without allowGrabInteractables the seat refuses hand drops but still accepts the head;
        // once allowed, the ball is held and the bat is refused for the already full hand.
        Assert.False(kid.OnDropInteractable(ball.interactable, CharacterBodyPart.LeftArm));
        Assert.True(kid.OnDropInteractable(cap.interactable, CharacterBodyPart.Head));
        seat.allowGrabInteractables = true;
        Assert.True(kid.OnDropInteractable(ball.interactable, CharacterBodyPart.LeftArm));
        Assert.False(kid.OnDropInteractable(bat.interactable, CharacterBodyPart.LeftArm));
        Assert.Same(ball, kid.leftHandInteractable);

        ActualLocation.OnLocationEntered();
        Vector2 away = ScreenPoint(new Vector3(-2, 1, -10));
        // Dragging the left hand frees the kid from the seat while the ball stays in that hand.
        DragTo(ScreenPoint(kid.touchDetectors[0]), away);
        Assert.Null(seat.characterCaptured);
        Assert.Same(ball, kid.leftHandInteractable);
        Assert.Same(kid.containerHandL, ball.transform.parent);
        Assert.True(Vector2.Distance(away, ScreenPoint(kid)) < 1);
    }

    private IEnumerable<AudioSource> Playing(AudioClip clip)
    {
        // Only AudioSources on the game manager are searched, and only those currently playing
        // this exact clip.
        return scene.gameManager.GetComponents<AudioSource>().Where(s => s.clip == clip && s.isPlaying);
    }

    /// <summary>
    /// A seat cushion with a spot per age (the kid one Seated, others SeatedHappy) facing away from the camera.
    /// </summary>
    private CharacterCaptor Seat(Vector3 position, params CharacterAge[] ages)
    {
        // Built inactive so the captor, its spots and its parent transform are all set before
        // TurnOn.
        GameObject seat = Make.Inactive("Seat", ActualLocation.transform);
        seat.transform.position = position;
        Make.Box(seat, new Vector3(1, 0.4f, 1));
        CharacterCaptor captor = seat.AddComponent<CharacterCaptor>();
        // One spot per age in the order given; every spot puts the character 0.1 up and turned 180
        // degrees.
        captor.characterSpots = ages.Select(age => new CharacterCaptorSpot {
            characterAge = age,
            characterState = age == CharacterAge.Kid ? CharacterState.Seated : CharacterState.SeatedHappy,
            characterPosition = new Vector3(0, 0.1f, 0),
            characterRotation = new Vector3(0, 180, 0)
        }).ToArray();
        captor.transformParentWhenCaptured = Make.Object("Spot", seat.transform).transform;
        var detector = Make.Object("TouchDetector", seat.transform).AddComponent<CharacterCaptorTouchDetector>();
        // The touch collider is slightly larger than the seat's own 1 x 0.4 x 1 box.
        detector.touchCollider = Make.Box(detector.gameObject, new Vector3(1.2f, 0.5f, 1.2f));
        return captor;
    }

    private WearableProperty Wearable(string name, float x)
    {
        // Wearables sit 0.5 up at z = -11, spread along x by the caller.
        return Item(name, new Vector3(x, 0.5f, -11)).gameObject.AddComponent<WearableProperty>();
    }

    private void Wear(Component item, Collider bodyPart)
    {
        // Drops at the screen projection of the body part's collider, as a drag from the item.
        DragAndDrop(ScreenPoint(item), ScreenPoint(bodyPart));
    }

    private VendingMachineReactionReceiver Machine(Vector3 position, float size)
    {
        GameObject machine = Make.Inactive("VendingMachine", ActualLocation.transform);
        machine.transform.position = position;
        // The machine is a cube whose edge is the given size.
        Make.Box(machine, Vector3.one * size);
        return machine.AddComponent<VendingMachineReactionReceiver>();
    }

    private Interactable Bottle(float x)
    {
        // A disposable OrangeBottle is what a vending machine takes and deactivates in these
        // tests.
        Interactable bottle = Item("Bottle", new Vector3(x, 1.5f, -11), InteractableType.OrangeBottle);
        bottle.gameObject.AddComponent<DisposableProperty>();
        return bottle;
    }
}

/// <summary>
/// An attraction whose ride lasts a second, as a scene's ride would run it.
/// </summary>
public class TestRide : AttractionBase
{
    /// <summary>
    /// Counts how many times the ride has been started.
    /// </summary>
    public int laps;

    public override void PlayAttractionAnimation()
    {
        // Each call counts a lap and keeps a sequence in attractionSequence that calls
        // OnAttractionStop after one second.
        laps++;
        attractionSequence = DOTween.Sequence().AppendInterval(1).AppendCallback(OnAttractionStop);
    }
}
