/*
 * Checks how storages take, hold and give back storable items, and how luggage and sliding doors
 * behave, by building small objects in the current location and dragging or tapping them through
 * the test host. Storage builds a shelf with a row of slots behind a touch box wide enough to
 * cover them, plus clips for the stored and released sounds. Storable places an item at a given x
 * and adds StorableProperty. Played, CameraDistance and Aside check the sounds and where an item
 * ends up after it is released.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Storages, luggage and sliding doors; the storage slot and release rules.
/// </summary>
public class StorageTests : GameTest
{
    private Vector2 Aside
    {
        // A fixed screen point left of and above the shelf, used as the drop target when items are
        // pulled out.
        get { return ScreenPoint(new Vector3(-2.5f, 1.5f, -10)); }
    }

    private bool Played(AudioClip clip)
    {
        return scene.gameManager.GetComponents<AudioSource>().Any(source => source.clip == clip);
    }

    private float CameraDistance(Component component)
    {
        return Vector3.Distance(scene.camera.transform.position, component.transform.position);
    }

    /// <summary>
    /// A storage whose touch detector covers its slots, which lie side by side behind it.
    /// </summary>
    private ReceiverStorage Storage(int slotCount)
    {
        GameObject shelf = Make.Inactive("Shelf", ActualLocation.transform);
        shelf.transform.position = new Vector3(1, 1, -10);
        ReceiverStorage storage = shelf.AddComponent<ReceiverStorage>();
        storage.slots = new Transform[slotCount];
        for (int i = 0; i < slotCount; i++)
        {
            // Slots are 0.7 apart, centred on the shelf and 0.3 behind it: with two slots they sit
            // at x -0.35 and 0.35, with one slot at 0.
            storage.slots[i] = Make.Object("Slot" + i, shelf.transform, new Vector3(0.7f * i - 0.35f * (slotCount - 1), 0, 0.3f)).transform;
        }
        // The 2 by 1 touch box spans every slot, so a drag anywhere on the shelf reaches the
        // storage.
        Make.Box(Make.Object("TouchDetector", shelf.transform), new Vector3(2f, 1f, 0.2f)).gameObject.AddComponent<StorageTouchDetector>();
        PlaySoundOnStorageEvent sound = shelf.AddComponent<PlaySoundOnStorageEvent>();
        sound.onStoredClip = new AudioClip("Stored");
        sound.onReleasedClip = new AudioClip("Released");
        return storage;
    }

    private Interactable Storable(string name, float x, Transform parent = null)
    {
        Interactable item = Item(name, new Vector3(x, 0.5f, -10));
        if (parent != null)
        {
            item.transform.SetParent(parent);
        }
        item.gameObject.AddComponent<StorableProperty>();
        return item;
    }

    private static Transform Part(string name, Transform parent)
    {
        return Make.Object(name, parent).transform;
    }

    [Fact]
    public void DroppedItemIsStoredAndADragOnTheStorageTakesItOutInFront()
    {
        StartPlaying();
        ReceiverStorage storage = Storage(1);
        PlaySoundOnStorageEvent sound = storage.GetComponent<PlaySoundOnStorageEvent>();
        Interactable book = Storable("Book", -1.5f);
        Interactable ball = Storable("Ball", -0.7f);
        StorableProperty storable = book.GetComponent<StorableProperty>();
        storable.positionOnStored = new Vector3(0, 0.1f, 0);
        storable.rotationOnStored = new Vector3(0, 90, 0);
        storable.scaleOnStored = Vector3.one * 0.5f;
        SwitchViewOnStorableEvent views = book.gameObject.AddComponent<SwitchViewOnStorableEvent>();
        views.viewOnStored = Make.Object("Closed", book.view.transform);
        views.viewOnReleased = Make.Object("Open", book.view.transform);
        TurnOn(storage, book, ball);

        // After the drop and 0.2 seconds, the book must sit in slot 0 with its stored local
        // position, half scale and 90 degree turn on its view. The closed view must show and the
        // stored clip must have played.
        DragAndDrop(ScreenPoint(book), ScreenPoint(storage));
        Host.Run(0.2f);
        Assert.True(storable.isStored);
        Assert.Same(storage.slots[0], book.transform.parent);
        Assert.True(Vector3.Distance(storable.positionOnStored, book.transform.localPosition) < 0.001f);
        Assert.Equal(0.5f, book.view.transform.localScale.x, 3);
        Assert.Equal(90f, book.view.transform.localEulerAngles.y, 1);
        Assert.True(views.viewOnStored.activeSelf);
        Assert.False(views.viewOnReleased.activeSelf);
        Assert.True(Played(sound.onStoredClip));

        // The single slot is taken, so the ball dropped 0.7 right of the shelf centre, still on
        // the touch box, stays a loose item.
        DragAndDrop(ScreenPoint(ball), ScreenPoint(storage.transform.position + new Vector3(0.7f, 0, 0)));
        Assert.False(ball.storable.isStored);
        Assert.Same(ActualLocation.interactablesGroup, ball.transform.parent);

        float storedDistance = CameraDistance(book);
        // Dragging from the shelf must pull the book out exactly 2 units toward the camera and
        // keep it within one screen unit of the pointer. It must also switch to the open view and
        // play the released clip.
        DragTo(ScreenPoint(storage), Aside);
        Assert.False(storable.isStored);
        Assert.Same(ActualLocation.interactablesGroup, book.transform.parent);
        Assert.Equal(storedDistance - 2, CameraDistance(book), 2);
        Assert.True(Vector2.Distance(Aside, ScreenPoint(book)) < 1f);
        Assert.True(views.viewOnReleased.activeSelf);
        Assert.True(Played(sound.onReleasedClip));
    }

    [Fact]
    public void ChildrenAreStoredSilentlyAtStartUntilTheStorageIsFull()
    {
        StartPlaying();
        ReceiverStorage storage = Storage(2);
        // Contents is built inactive so StoreChildrenOnEnable finds all its children when it is
        // switched on.
        GameObject contents = Make.Inactive("Contents", ActualLocation.transform);
        contents.AddComponent<StoreChildrenOnEnable>().storage = storage;
        Interactable loose = Item("Loose", new Vector3(0, 0.5f, -10));
        loose.transform.SetParent(contents.transform);
        Interactable[] items = { Storable("A", 0.5f, contents.transform), Storable("B", 1f, contents.transform), Storable("C", 1.5f, contents.transform) };
        Vector3 startPosition = items[0].transform.position;
        foreach (Interactable item in items)
        {
            item.gameObject.SetActive(true);
        }
        TurnOn(storage, contents.transform);

        // Only storable children go in, in order, until both slots are full: A and B are stored,
        // while C and the plain Loose stay under Contents. A keeps its world position and no
        // stored sound plays.
        Assert.Same(storage.slots[0], items[0].transform.parent);
        Assert.Same(storage.slots[1], items[1].transform.parent);
        Assert.Equal(startPosition, items[0].transform.position);
        Assert.Same(contents.transform, items[2].transform.parent);
        Assert.Same(contents.transform, loose.transform.parent);
        Assert.False(Played(storage.GetComponent<PlaySoundOnStorageEvent>().onStoredClip));
    }

    [Fact]
    public void LuggageOpensOnTapIsBusyWhileOpenAndClosesOnTheNextTap()
    {
        StartPlaying();
        Interactable bag = Storable("Luggage", -1.5f);
        Luggage luggage = bag.gameObject.AddComponent<Luggage>();
        luggage.luggageBody = Part("Body", bag.view.transform);
        luggage.luggageTop = Part("Top", luggage.luggageBody);
        luggage.bottomPanel = Part("Panel", bag.view.transform);
        luggage.storage = Make.Object("Storage", bag.view.transform);
        luggage.bottomLeftStorage = Part("Left", luggage.storage.transform);
        luggage.bottomRightStorage = Part("Right", luggage.storage.transform);
        TurnOn(bag);
        Vector3 place = bag.transform.position;
        Assert.False(luggage.storage.activeSelf);

        // Two taps open the luggage and show its storage with the tap sound. After 0.6 seconds the
        // storage is at full scale and the open bag cannot be dragged.
        Host.Tap(ScreenPoint(bag));
        Host.Tap(ScreenPoint(bag));
        Assert.True(luggage.storage.activeSelf);
        Assert.True(Played(scene.sceneSound.OnTapSound));
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, luggage.storage.transform.localScale);
        DragAndDrop(ScreenPoint(bag), Aside);
        Assert.Equal(place, bag.transform.position);

        // One more tap closes it within 0.3 seconds, and it can be dragged again.
        Host.Tap(ScreenPoint(bag));
        Host.Run(0.3f);
        Assert.False(luggage.storage.activeSelf);
        DragAndDrop(ScreenPoint(bag), Aside);
        Assert.NotEqual(place, bag.transform.position);
    }

    [Fact]
    public void StoragesBehindSlidingDoorsOpenOnlyWhenBothDoorsAreMoved()
    {
        StartPlaying();
        GameObject wardrobe = Make.Inactive("Wardrobe", ActualLocation.transform);
        wardrobe.transform.position = new Vector3(0, 1, -10);
        SlidingDoorController doors = wardrobe.AddComponent<SlidingDoorController>();
        doors.onDoorSlidedClip = new AudioClip("Slide");
        doors.leftDoor = Door("LeftDoor", doors, -0.6f);
        doors.rightDoor = Door("RightDoor", doors, 0.6f);
        Collider leftShelf = Make.Box(Make.Object("LeftShelf", wardrobe.transform, new Vector3(-0.6f, 0, 0.5f)), Vector3.one * 0.5f);
        Collider rightShelf = Make.Box(Make.Object("RightShelf", wardrobe.transform, new Vector3(0.6f, 0, 0.5f)), Vector3.one * 0.5f);
        doors.leftStorages = new[] { leftShelf.gameObject };
        doors.rightStorages = new[] { rightShelf.gameObject };
        TurnOn(doors);
        // Both shelves start with their colliders off.
        Assert.False(leftShelf.enabled);
        Assert.False(rightShelf.enabled);

        // Sliding only the left door sets its side to 1 but keeps its shelf shut. Once the right
        // door slides too, the left shelf opens, the right one stays shut, and only the right door
        // stops taking taps.
        Host.Tap(ScreenPoint(doors.leftDoor));
        Assert.Equal(1, doors.leftDoor.side);
        Assert.False(leftShelf.enabled);
        Assert.True(Played(doors.onDoorSlidedClip));

        Host.Tap(ScreenPoint(doors.rightDoor));
        Assert.Equal(1, doors.rightDoor.side);
        Assert.True(leftShelf.enabled);
        Assert.False(rightShelf.enabled);
        Assert.False(doors.rightDoor.tapDetector.enabled);
        Assert.True(doors.leftDoor.tapDetector.enabled);
    }

    private static SlidingDoorTapReaction Door(string name, SlidingDoorController controller, float x)
    {
        // Each door sits 0.2 toward the camera from the wardrobe, in front of the shelves, which
        // are 0.5 behind it.
        GameObject door = Make.Object(name, controller.transform, new Vector3(x, 0, -0.2f));
        door.AddComponent<TapReaction>();
        SlidingDoorTapReaction reaction = door.AddComponent<SlidingDoorTapReaction>();
        reaction.slidingDoorController = controller;
        reaction.tapDetector = Make.Box(door, new Vector3(0.6f, 1f, 0.1f));
        return reaction;
    }

    [Fact]
    public void StorageUsesTheFirstFreeSlotReleasesTheLastStoredAndRefusesWhatItCannotHold()
    {
        StartPlaying();
        ReceiverStorage storage = Storage(2);
        storage.positionDeltaOnRelease = new Vector3(0, 0.5f, 0);
        Interactable a = Storable("A", -1.5f), b = Storable("B", -0.8f), c = Storable("C", -0.1f);
        Interactable plain = Item("Plain", new Vector3(-2, 0.5f, -10));
        TurnOn(storage, a, b, c, plain);

        DragTo(ScreenPoint(storage), Aside);
        Host.Release();

        // Storing directly fills both slots, leaving no room for C.
        storage.StoreInteractable(a.storable);
        storage.StoreInteractable(b.storable);
        Host.Run(0.2f);
        Assert.False(storage.CheckFreeSpace(c));
        Vector3 slot0 = storage.slots[0].position;
        // Releasing A resets its order to -1. It lands 2 units from slot 0 toward the camera and
        // then 0.5 higher because of positionDeltaOnRelease.
        a.storable.ReleaseFromStoring();
        Assert.Equal(-1, a.storable.orderInReceiver);
        Assert.True(Vector3.Distance(Vector3.MoveTowards(slot0, scene.camera.transform.position, 2) + storage.positionDeltaOnRelease, a.transform.position) < 0.001f);
        // With slot 0 free, B, which is still stored, and Plain, which lacks StorableProperty, are
        // both refused, while C is accepted.
        Assert.False(storage.CheckFreeSpace(b));
        Assert.False(storage.CheckFreeSpace(plain));
        Assert.True(storage.CheckFreeSpace(c));

        // C takes slot 0, the first free one, even though B is in slot 1.
        storage.StoreInteractable(c.storable);
        Assert.Same(storage.slots[0], c.transform.parent);
        Host.Run(0.2f);
        // Drags on the shelf give items back last stored first, so C comes out before B.
        DragAndDrop(ScreenPoint(storage), Aside);
        Assert.False(c.storable.isStored);
        Assert.True(b.storable.isStored);
        DragTo(ScreenPoint(storage), Aside);
        Assert.False(b.storable.isStored);
    }
}
