/*
 * Exercises scene props and animals in the current place by dragging, holding and tapping with the
 * Host input helpers. SceneryTest gives every prop test an inactive prop factory, a point over
 * nothing and a count of sounds that are still playing. PropsTests builds each prop's parts with
 * Make, wires their fields, and only then activates them with TurnOn, so the components start
 * fully configured. Many checks depend on how long a drag is held over a target, so the HoldDrag
 * and Host.Run durations bracket timing thresholds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the props and animals tests: scene objects built in the current location and the sounds played.
/// </summary>
public abstract class SceneryTest : GameTest
{
    /// <summary>
    /// The scene's SceneSound, which holds the clips the asserts look for.
    /// </summary>
    protected SceneSound Sounds
    {
        get { return scene.sceneSound; }
    }

    /// <summary>
    /// A screen point at world position (-3, 2, -10), which no prop in these tests covers. Holding
    /// a drag there takes the held item off every target.
    /// </summary>
    protected Vector2 Empty
    {
        get { return ScreenPoint(new Vector3(-3, 2, -10)); }
    }

    protected int Played(AudioClip clip)
    {
        // Only sources that are still playing count. Each sound check therefore has to run before
        // the clip ends.
        return scene.gameManager.GetComponents<AudioSource>().Count(s => s.clip == clip && s.isPlaying);
    }

    /// <summary>
    /// An inactive scene object at a world point of the current location, with a box of that size and T.
    /// </summary>
    protected T Prop<T>(string name, Vector3 at, float size = 1f) where T : Component, new()
    {
        // Created inactive, so the caller can set the component's fields before TurnOn starts it.
        GameObject prop = Make.Inactive(name, ActualLocation.transform);
        prop.transform.position = at;
        // The box, scaled by size, is what taps and drops hit.
        Make.Box(prop, Vector3.one * size);
        return prop.AddComponent<T>();
    }
}

/// <summary>
/// Disposal, pool and respawn; bear, fire and mushroom; ice, hammer, chimney and
/// vending machine; tap props.
/// </summary>
public class PropsTests : SceneryTest
{
    private Interactable Disposable(string name, Vector3 at, InteractableType type = InteractableType.Generic)
    {
        Interactable item = Item(name, at, type);
        item.gameObject.AddComponent<DisposableProperty>();
        return item;
    }

    private Interactable Edible(string name, Vector3 at)
    {
        Interactable food = Disposable(name, at);
        // Edible only for kids, to match the kid character the food is fed to.
        food.gameObject.AddComponent<EdibleProperty>().supportedAges = new[] { CharacterAge.Kid };
        return food;
    }

    private InteractablesPool WoodPile(out SnowWoodPoolView view)
    {
        InteractablesPool pool = Prop<InteractablesPool>("WoodPile", new Vector3(-2, 1, -10));
        view = pool.gameObject.AddComponent<SnowWoodPoolView>();
        // Three log views, one per log held in the pool. The wood test expects the first one to
        // show with one log inside.
        view.woodViews = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            view.woodViews[i] = Make.Inactive("Log" + i, pool.transform);
        }
        return pool;
    }

    private ForestFire Fire(Vector3 at)
    {
        ForestFire fire = Prop<ForestFire>("Fire", at);
        fire.particles = Make.Object("Flames", fire.transform);
        GameObject reaction = Make.Object("Reaction", fire.transform);
        // The reaction child's box is fire.fireReactionCollider. Turning the fire off should
        // disable it, and ForestExtinguiserReaction on the same child points back at the fire.
        fire.fireReactionCollider = Make.Box(reaction, Vector3.one);
        reaction.AddComponent<ForestExtinguiserReaction>().forestFire = fire;
        return fire;
    }

    private SnowIceCube Ice(GameObject cube, Transform iceView)
    {
        SnowIceCube ice = cube.AddComponent<SnowIceCube>();
        ice.iceCube = iceView;
        ice.waterParticles = Make.Particles("Water", cube.transform);
        // A fish item inside the cube. Melting or breaking the cube should free it into the place.
        ice.iceContent = Make.Item("Fish", cube.transform, Vector3.zero);
        return ice;
    }

    private void GoTo(int place)
    {
        scene.locationSelector.Expand();
        scene.locationSelector.OnTapOnLocationButton(place);
        // Runs 3 s, long enough for the bus move to finish, so the test continues in the new
        // place.
        Host.Run(3f);
    }

    [Fact]
    public void DisposedWoodGoesBackToThePoolWhichHandsItOutOnADrag()
    {
        StartPlaying();
        SnowWoodPoolView view;
        InteractablesPool pool = WoodPile(out view);
        WoodReceiver stove = Prop<WoodReceiver>("Stove", new Vector3(2, 1, -10));
        Interactable wood = Disposable("Wood", new Vector3(0, 1, -10), InteractableType.SnowWood);
        wood.gameObject.AddComponent<AddToPoolOnDisposeEvent>().pool = pool;
        TurnOn(pool, stove, wood);

        // Dropping disposable wood on the stove disposes it. AddToPoolOnDisposeEvent then returns
        // it to the pool inactive, and the pool shows one log view.
        DragAndDrop(ScreenPoint(wood), ScreenPoint(stove));
        Assert.False(wood.gameObject.activeSelf);
        Assert.Equal(pool.transform, wood.transform.parent);
        Assert.Equal(1, pool.GetPoolChildCount());
        Assert.True(view.woodViews[0].activeSelf);
        Assert.False(view.woodViews[1].activeSelf);

        Vector2 to = ScreenPoint(new Vector3(0, 1, -10));
        // Dragging from the pool hands out the stored wood. It is reparented to the place's
        // interactables group and follows the finger to within a pixel.
        DragAndDrop(ScreenPoint(pool), to);
        Assert.True(wood.gameObject.activeSelf);
        Assert.Equal(ActualLocation.interactablesGroup, wood.transform.parent);
        Assert.True(Vector2.Distance(to, ScreenPoint(wood)) < 1);
        Assert.Equal(0, pool.GetPoolChildCount());
        Assert.False(view.woodViews[0].activeSelf);
    }

    [Fact]
    public void EatenFruitAndBottleAreBackInPlaceOnTheNextEntry()
    {
        StartPlaying();
        CharacterProperty kid = Character("Kid", new Vector3(0, 0, -9), CharacterAge.Kid);
        Interactable fruit = Edible("Apple", new Vector3(-2, 1.5f, -10));
        ForestTreeFruit onTree = fruit.gameObject.AddComponent<ForestTreeFruit>();
        onTree.respawnLocation = ActualLocation;
        onTree.leaves = Make.Object("Leaves", ActualLocation.transform);
        // Gravity is off, so the fruit and bottle stay where they were placed until they are
        // eaten.
        fruit.interactableRigidbody.useGravity = false;
        Interactable bottle = Edible("Bottle", new Vector3(2, 1, -10));
        bottle.gameObject.AddComponent<RespawnOnLocationEnter>().respawnLocation = ActualLocation;
        bottle.interactableRigidbody.useGravity = false;
        TurnOn(kid, fruit, bottle);
        Vector3 fruitStart = fruit.transform.localPosition, bottleStart = bottle.transform.localPosition;

        // The kid's touch detector at index 3 is the drop target used as the face.
        Vector2 face = ScreenPoint(kid.touchDetectors[3]);
        DragAndDrop(ScreenPoint(fruit), face);
        // Taking the fruit off the tree shows the leaves.
        Assert.True(onTree.leaves.activeSelf);
        Host.Run(0.6f);
        DragAndDrop(ScreenPoint(bottle), face);
        Host.Run(0.6f);
        Assert.False(fruit.gameObject.activeSelf || bottle.gameObject.activeSelf);

        // Visiting another place does not bring the eaten items back, because each one respawns
        // only on entry to its own place.
        GoTo(1);
        Assert.False(fruit.gameObject.activeSelf || bottle.gameObject.activeSelf);
        GoTo(0);
        Assert.True(fruit.gameObject.activeSelf && bottle.gameObject.activeSelf);
        Assert.Equal(fruitStart, fruit.transform.localPosition);
        Assert.Equal(bottleStart, bottle.transform.localPosition);
        // On respawn, the fruit and bottle return to their start positions with gravity still off.
        Assert.False(fruit.interactableRigidbody.useGravity || bottle.interactableRigidbody.useGravity);

        Assert.Equal(1, Played(Sounds.treeLeaves));
        Host.Tap(ScreenPoint(fruit));
        Host.Tap(ScreenPoint(fruit));
        // The leaves sound from picking the fruit is still playing. Of the two taps on the
        // respawned fruit, one adds a second playing source.
        Assert.Equal(2, Played(Sounds.treeLeaves));
    }

    [Fact]
    public void BearEatsFoodOnlyWithItsMouthOpenAnswersTapsAsleepAndWakesAlone()
    {
        StartPlaying();
        ForestBear bear = Prop<ForestBear>("Bear", new Vector3(0, 1, -8), 2f);
        Animator animator = Make.Object("View", Make.Object("Model", bear.transform).transform).AddComponent<Animator>();
        bear.bearAnimator = animator;
        animator.AddBehaviour("Sleeping", new ForestBearStateMachine());
        animator.AddBehaviour("Open Mouth", new ForestBearStateMachine());
        GameObject mouth = Make.Object("Mouth", bear.transform, new Vector3(0.5f, 0.5f, -1.2f));
        Make.Box(mouth, Vector3.one * 0.5f);
        mouth.AddComponent<ForestBearFoodReceiver>().forestBear = bear;
        Interactable honey = Edible("Honey", new Vector3(-2, 1, -11));
        TurnOn(bear, honey);

        Vector2 mouthPoint = ScreenPoint(mouth.transform.position);
        DragTo(ScreenPoint(honey), mouthPoint);
        // Holding the food at the mouth for 0.2 s sets OpenMouth once and raises IsFoodOnMouth.
        // The animator is not yet in its Open Mouth state, so releasing there does not feed the
        // bear.
        HoldDrag(mouthPoint, 0.2f);
        Assert.Single(animator.triggers, "OpenMouth");
        Assert.True(animator.GetBool("IsFoodOnMouth"));
        Host.Release();
        Assert.True(honey.gameObject.activeSelf);

        DragTo(ScreenPoint(honey), Empty);
        HoldDrag(mouthPoint, 0.1f);
        // With the animator forced into Open Mouth while the food is held at the mouth, the bear's
        // open-mouth sound plays and release makes it eat. Eating disposes the honey in a smoke
        // puff and sets Eat.
        animator.Play("Open Mouth");
        Assert.Equal(1, Played(Sounds.bearOpensMouth));
        Host.Release();
        Assert.False(honey.gameObject.activeSelf);
        Assert.True(scene.effects.smokeParticles.isPlaying);
        Assert.Contains("Eat", animator.triggers);

        Host.Tap(ScreenPoint(bear));
        // An awake bear ignores taps. Only in the Sleeping state does a tap set OnTap.
        Assert.DoesNotContain("OnTap", animator.triggers);
        animator.Play("Sleeping");
        Host.Tap(ScreenPoint(bear));
        Assert.Contains("OnTap", animator.triggers);
        Host.Run(19.9f);
        Assert.DoesNotContain("WakeUp", animator.triggers);
        // The bear wakes by itself after more than 19.9 s and within 30.1 s of the tap.
        Host.Run(10.2f);
        Assert.Contains("WakeUp", animator.triggers);
    }

    [Fact]
    public void MushroomCooksOverTheFireWhichATapTogglesAndTheExtinguisherPutsOut()
    {
        StartPlaying();
        ForestFire fire = Fire(new Vector3(0, 1, -9));
        Interactable mushroom = Item("Mushroom", new Vector3(-2, 1, -10));
        ForestMushroom cooking = mushroom.gameObject.AddComponent<ForestMushroom>();
        cooking.rawMushroomView = Make.Object("Raw", mushroom.view.transform);
        cooking.cookedMushroomView = Make.Object("Cooked", mushroom.view.transform);
        cooking.steamParticles = Make.Particles("Steam", mushroom.transform);
        Interactable extinguisher = Item("Extinguisher", new Vector3(2, 1, -10));
        extinguisher.gameObject.AddComponent<StorableProperty>().storableType = StorableType.FireExtinguisher;
        TurnOn(fire, mushroom, extinguisher);

        Vector2 flames = ScreenPoint(fire);
        DragTo(ScreenPoint(mushroom), flames);
        // After a second held over the flames, the looping sizzle and the steam run. Moving off
        // for 0.1 s stops both.
        HoldDrag(flames, 1f);
        AudioSource sizzle = scene.gameManager.GetComponents<AudioSource>().Single(s => s.clip == Sounds.mushroomCooking);
        Assert.True(sizzle.isPlaying && sizzle.loop);
        Assert.True(cooking.steamParticles.isPlaying);
        HoldDrag(Empty, 0.1f);
        Assert.False(sizzle.isPlaying || cooking.steamParticles.isPlaying);
        HoldDrag(flames, 1f);
        // One more second over the fire is not yet enough. It takes a further second, then
        // release, for the cooked view to replace the raw one, with the cooked sound played once.
        Assert.False(cooking.cookedMushroomView.activeSelf);
        HoldDrag(flames, 1f);
        HoldDrag(Empty, 0.1f);
        Host.Release();
        Assert.True(cooking.cookedMushroomView.activeSelf);
        Assert.False(cooking.rawMushroomView.activeSelf);
        Assert.Equal(1, Played(Sounds.mushroomCooked));

        // A tap toggles the fire: the first one puts it out with a smoke burst and disables its
        // reaction collider, and the second lights it again.
        Host.Tap(flames);
        Assert.False(fire.particles.activeSelf || fire.fireReactionCollider.enabled);
        Assert.True(scene.effects.smokeParticles.isPlaying);
        Assert.Equal(1, Played(Sounds.smokeBurst));
        Host.Tap(flames);
        Assert.True(fire.particles.activeSelf && fire.fireReactionCollider.enabled);

        // Dropping the stored extinguisher on the flames puts the fire out and plays the fire-off
        // sound.
        DragAndDrop(ScreenPoint(extinguisher), flames);
        Assert.Equal(1, Played(Sounds.fireOff));
        Assert.False(fire.particles.activeSelf || fire.fireReactionCollider.enabled);
    }

    [Fact]
    public void IceCubeMeltsOverTheChimneyOrTheFireAndWoodBurnsOnTheChimney()
    {
        StartPlaying();
        ChimneyReceiver chimney = Prop<ChimneyReceiver>("Chimney", new Vector3(-1.5f, 1, -9));
        ForestFire fire = Fire(new Vector3(1.5f, 1, -9));
        Interactable cube = Item("IceCube", new Vector3(0, 0.5f, -10), InteractableType.SnowIceCube);
        SnowIceCube ice = Ice(cube.gameObject, cube.view.transform);
        InteractablesPool pool = WoodPile(out _);
        Interactable wood = Disposable("Wood", new Vector3(0, 1.5f, -10), InteractableType.SnowWood);
        wood.gameObject.AddComponent<AddToPoolOnDisposeEvent>().pool = pool;
        TurnOn(chimney, fire, cube, pool, wood);

        DragTo(ScreenPoint(cube), ScreenPoint(chimney));
        // Held over the chimney, the cube melts: water particles play, and after 0.5 s the cube
        // has shrunk to a scale between 0.8 and 0.9. Moving off stops the water.
        HoldDrag(ScreenPoint(chimney), 0.5f);
        Assert.True(ice.waterParticles.isPlaying);
        HoldDrag(Empty, 0.5f);
        Assert.InRange(ice.iceCube.localScale.x, 0.8f, 0.9f);
        Assert.False(ice.waterParticles.isPlaying);
        // Another 1.5 s over the fire finishes the melt. The fish is freed into the interactables
        // group, the cube is disabled and the cracking sound plays.
        HoldDrag(ScreenPoint(fire), 1.5f);
        Host.Release();
        Assert.True(ice.iceContent.gameObject.activeSelf);
        Assert.Equal(ActualLocation.interactablesGroup, ice.iceContent.transform.parent);
        Assert.False(cube.gameObject.activeSelf);
        Assert.Equal(1, Played(Sounds.iceCracking));

        // The chimney burns the wood, hiding it and playing the stoking sound. The log only
        // reaches the pool between 0.9 s and 1.1 s later.
        DragAndDrop(ScreenPoint(wood), ScreenPoint(chimney));
        Assert.False(wood.gameObject.activeSelf);
        Assert.Equal(1, Played(Sounds.fireStocking));
        Host.Run(0.9f);
        Assert.Equal(0, pool.GetPoolChildCount());
        Host.Run(0.2f);
        Assert.Equal(1, pool.GetPoolChildCount());
    }

    [Fact]
    public void HammerMeltsTheIceBlockAndSwitchesSculpturesAfterTwoSeconds()
    {
        StartPlaying();
        IceCubeHammerReceiver block = Prop<IceCubeHammerReceiver>("IceBlock", new Vector3(-1.5f, 1, -9));
        SnowIceCube ice = block.snowIceCube = Ice(block.gameObject, Make.Object("Ice", block.transform).transform);
        Sculpture sculpture = Prop<Sculpture>("Sculpture", new Vector3(1.5f, 1, -9));
        sculpture.sculpturesGroup = Make.Object("Sculptures", sculpture.transform).transform;
        for (int i = 0; i < 3; i++)
        {
            Make.Object("Sculpture" + i, sculpture.sculpturesGroup);
        }
        Interactable hammer = Item("Hammer", new Vector3(0, 0.5f, -10), InteractableType.SnowHammer);
        ParticleSystem sparks = hammer.gameObject.AddComponent<HammerParticles>().hammerParticles = Make.Particles("Sparks", hammer.transform);
        TurnOn(block, sculpture, hammer);

        DragTo(ScreenPoint(hammer), ScreenPoint(block));
        Assert.True(sparks.isPlaying);
        // Two seconds of hammering break the block, which frees its fish and disables the block.
        HoldDrag(ScreenPoint(block), 2f);
        Assert.True(ice.iceContent.gameObject.activeSelf);
        Assert.False(block.gameObject.activeSelf);

        // Exactly one sculpture is active at a time. Single throws if none or several are.
        System.Func<int> shown = () => Enumerable.Range(0, 3).Single(i => sculpture.sculpturesGroup.GetChild(i).gameObject.activeSelf);
        int first = shown();
        // 1.9 s of hammering leaves the sculpture as it was. After 0.2 s more, the next one shows,
        // wrapping from 2 to 0, and the gift sound plays once.
        HoldDrag(ScreenPoint(sculpture), 1.9f);
        Assert.Equal(first, shown());
        HoldDrag(ScreenPoint(sculpture), 0.2f);
        Assert.Equal((first + 1) % 3, shown());
        Assert.Equal(1, Played(Sounds.wrapGift));
        Host.Release();
        // Letting go of the hammer stops its sparks.
        Assert.False(sparks.isPlaying);
    }

    [Fact]
    public void VendingMachineDisposesOnlyOrangeBottles()
    {
        StartPlaying();
        VendingMachineReactionReceiver machine = Prop<VendingMachineReactionReceiver>("VendingMachine", new Vector3(0, 1, -8), 1.5f);
        Interactable cola = Disposable("Cola", new Vector3(-2, 1, -10));
        Interactable orange = Disposable("Orange", new Vector3(2, 1, -10), InteractableType.OrangeBottle);
        TurnOn(machine, cola, orange);

        // A bottle of the generic type stays out and raises no smoke. Only the OrangeBottle type
        // is disposed, with the smoke placed at the machine.
        DragAndDrop(ScreenPoint(cola), ScreenPoint(machine));
        Assert.True(cola.gameObject.activeSelf);
        Assert.False(scene.effects.smokeParticles.isPlaying);
        DragAndDrop(ScreenPoint(orange), ScreenPoint(machine));
        Assert.False(orange.gameObject.activeSelf);
        Assert.True(scene.effects.smokeParticles.isPlaying);
        Assert.Equal(machine.transform.position, scene.effects.smokeParticles.transform.position);
    }

    [Fact]
    public void TapRunsEveryFeedbackActionOnceThenCoolsDown()
    {
        StartPlaying();
        GameObject radio = Prop<TapReaction>("Radio", new Vector3(-1, 1, -9)).gameObject;
        Transform t = radio.transform;
        Transform body = Make.Object("Body", t).transform;
        radio.AddComponent<FeedbackActionBounce>().target = body;
        FeedbackActionMoveTransform move = radio.AddComponent<FeedbackActionMoveTransform>();
        move.target = Make.Object("Antenna", t).transform;
        move.positionOnEnabled = Vector3.up;
        FeedbackActionRotateTransform rotate = radio.AddComponent<FeedbackActionRotateTransform>();
        rotate.target = Make.Object("Knob", t).transform;
        rotate.rotationOnEnabled = new Vector3(0, 90, 0);
        FeedbackActionScaleTransform scale = radio.AddComponent<FeedbackActionScaleTransform>();
        scale.target = Make.Object("Speaker", t).transform;
        scale.scaleOnEnabled = Vector3.one * 2;
        FeedbackActionRotateLoop loop = radio.AddComponent<FeedbackActionRotateLoop>();
        loop.target = Make.Object("Dial", t).transform;
        loop.finalRotation = new Vector3(0, 0, 30);
        loop.duration = 0.25f;
        loop.loops = 2;
        GameObject lamp = radio.AddComponent<FeedbackActionToggleGameObject>().target = Make.Object("Lamp", t);
        FeedbackActionToggleColliders lid = radio.AddComponent<FeedbackActionToggleColliders>();
        lid.target = Make.Object("Lid", t);
        Collider lidBox = Make.Box(lid.target, Vector3.one * 0.1f);
        lid.activeOnStart = true;
        ParticleSystem smoke = radio.AddComponent<FeedbackActionToggleParticles>().particles = Make.Particles("Smoke", t);
        FeedbackActionPlayClip clips = radio.AddComponent<FeedbackActionPlayClip>();
        clips.clips = new[] { new AudioClip("Beep"), new AudioClip("Boop") };
        ParticleSystem notes = radio.AddComponent<FeedbackActionRadio>().musicalNotesParticles = Make.Particles("Notes", t);
        FeedbackActionResizeCollider door = radio.AddComponent<FeedbackActionResizeCollider>();
        door.target = Make.Box(Make.Object("Door", t), Vector3.one);
        door.sizeActive = Vector3.one * 2;
        door.sizeInactive = Vector3.one;
        TransferTapEvent button = Prop<TransferTapEvent>("Button", new Vector3(1.5f, 1, -9), 0.5f);
        button.transferTarget = radio;
        // The radio's feedback actions are set up before anything runs. The lamp starts off, and
        // the lid collider starts on because activeOnStart is set.
        TurnOn(radio.transform, button);
        Assert.False(lamp.activeSelf || smoke.isPlaying);
        Assert.True(lidBox.enabled);

        Vector2 at = ScreenPoint(radio.transform);
        Host.Tap(at);
        // On the first tap, the bounce squashes the body to (1.2, 0.8, 1.2). The toggles switch
        // the lamp, smoke, notes, lid collider and door size, and the tap and drag sounds start.
        Assert.Equal(new Vector3(1.2f, 0.8f, 1.2f), body.localScale);
        Assert.True(lamp.activeSelf && smoke.isPlaying && notes.isPlaying);
        Assert.False(lidBox.enabled);
        Assert.Equal(Vector3.one * 2, door.target.size);
        Assert.Equal(1, Played(Sounds.OnTapSound));
        Assert.Equal(1, Played(Sounds.OnDrag));
        Host.Run(0.25f);
        // After 0.25 s, the first of the two 0.25 s loops has reached its final 30 degrees.
        Assert.Equal(30f, loop.target.localEulerAngles.z, 0);
        Host.Run(0.35f);
        // By 0.6 s, the first clip has played, the move, rotate and scale targets hold their
        // enabled values, and the dial and body have returned to rest.
        Assert.Equal(1, Played(clips.clips[0]));
        Assert.True(move.target.localPosition == Vector3.up);
        Assert.Equal(90f, rotate.target.localEulerAngles.y, 1);
        Assert.True(scale.target.localScale == Vector3.one * 2);
        Assert.True(loop.target.localRotation == Quaternion.identity);
        Assert.True(body.localScale == Vector3.one);

        // This tap comes during the cool-down and is ignored, so the lamp stays on.
        Host.Tap(at);
        Assert.True(lamp.activeSelf);
        Host.Run(0.5f);
        // 1.1 s after the first tap, the cool-down is over. A tap forwarded through
        // TransferTapEvent switches every toggle back and plays the second clip.
        Host.Tap(ScreenPoint(button));
        Assert.False(lamp.activeSelf || smoke.isPlaying);
        Assert.True(lidBox.enabled);
        Assert.Equal(Vector3.one, door.target.size);
        Host.Run(0.6f);
        Assert.Equal(1, Played(clips.clips[0]));
        Assert.Equal(1, Played(clips.clips[1]));
        Assert.True(move.target.localPosition == Vector3.zero);
        Assert.True(rotate.target.localRotation == Quaternion.identity);
        Assert.True(scale.target.localScale == Vector3.one);
        Host.Run(7.5f);
        // Within 7.5 s more, the radio's note particles have stopped by themselves.
        Assert.False(notes.isPlaying);
    }

    [Fact]
    public void AudioToggleStaysSilentUntilTheGameIsPlaying()
    {
        // The scene is started without playing, so placing the jukebox must not play its inactive
        // clip.
        StartScene();
        TapReaction jukebox = Prop<TapReaction>("Jukebox", new Vector3(0, 1, -9));
        FeedbackActionToggleAudioClip music = jukebox.gameObject.AddComponent<FeedbackActionToggleAudioClip>();
        music.activeClip = new AudioClip("Song");
        music.inactiveClip = new AudioClip("Silence");
        music.playInLoop = true;
        music.volume = 0.5f;
        TurnOn(jukebox);
        Assert.Equal(0, Played(music.inactiveClip));

        scene.uiManager.OnTapOnPlayButton();
        // Waits 7 s after Play before tapping the jukebox.
        Host.Run(7f);
        Host.Tap(ScreenPoint(jukebox));
        AudioSource song = scene.gameManager.GetComponents<AudioSource>().Single(s => s.clip == music.activeClip);
        Assert.True(song.isPlaying && song.loop);
        // The active clip loops at the configured 0.5 volume.
        Assert.Equal(0.5f, song.volume);
        Host.Run(1.1f);
        // The second tap turns looping off and plays the inactive clip once.
        Host.Tap(ScreenPoint(jukebox));
        Assert.False(song.loop);
        Assert.Equal(1, Played(music.inactiveClip));
    }
}
