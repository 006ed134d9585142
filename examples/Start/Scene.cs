/*
 * Builds the whole game scene in code and keeps references to the pieces the demo reads back.
 * Build creates an inactive root and runs five builders, each wiring fields on components made by
 * earlier ones. BuildDock comes last because it searches the finished hierarchy for characters.
 * Only after that is the root turned on, so every component under it wakes with its fields already
 * set.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using ZenraNia;

/// <summary>
/// The game's scene, built in code as the scene file would hold it: the managers, the camera with the
/// character dock, the interface, and five places (hotel, snow, park, beach, forest) with the family in
/// the hotel and two characters in each other place. Everything is built under an inactive root and
/// woken at once, as a scene load does.
/// </summary>
public class Scene
{
    /// <summary>
    /// Parent of everything built; inactive from its creation until the end of Build.
    /// </summary>
    public GameObject root;
    public Camera camera;
    public GameManager gameManager;
    public SceneSound sceneSound;
    public EffectsController effects;
    public UIController uiController;
    public GameDelegate gameDelegate;
    public Introduction introduction;
    public GameUIManager uiManager;
    public GameTitleController title;
    public BuyFullVersionController buyScreen;
    public LockFullVersion lockFullVersion;
    public SceneLocationController sceneLocation;
    public LocationSelectorUIController locationSelector;
    public AmbientLightSelectionUI ambientLightSelector;
    public AmbientLight ambientLight;
    public CharacterSelectionDock dock;
    public CharacterSelectionDockSlider dockSlider;
    public TaxiController taxi;

    /// <summary>
    /// Kept for the later builders and the demo; the four characters are the ones handed to the
    /// introduction.
    /// </summary>
    public LocationController hotel, snow, park, beach, forest;
    public CharacterProperty father, mother, son, bellboy;

    public static Scene Build()
    {
        Scene scene = new Scene();
        scene.root = new GameObject("Scene");
        // Unity wakes no component whose object sits under an inactive parent, so this holds back
        // every Awake and OnEnable until the wiring is done.
        scene.root.SetActive(false);
        // The order matters: BuildCamera writes into gameDelegate and sceneLocation made here,
        // BuildInterface reads ambientLight and sceneLocation, BuildPlaces needs the camera,
        // locationSelector and introduction, and BuildDock needs the camera, the characters, hotel
        // and snow.
        scene.BuildManagers();
        scene.BuildCamera();
        scene.BuildInterface();
        scene.BuildPlaces();
        scene.BuildDock();
        scene.root.SetActive(true);
        return scene;
    }

    private Transform Root
    {
        get { return root.transform; }
    }

    private void BuildManagers()
    {
        GameObject managers = Make.Object("GameManager", Root);
        gameManager = managers.AddComponent<GameManager>();
        gameManager.soundKit = managers.AddComponent<SoundKit>();
        gameManager.appDefinition.inAppId = "full_version";

        sceneSound = Make.Object("SceneSound", Root).AddComponent<SceneSound>();
        // Every public field of SceneSound whose type is AudioClip gets a clip named after the
        // field, so new clip fields are filled without touching this loop; fields of other types
        // keep their defaults.
        foreach (FieldInfo field in typeof(SceneSound).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(sceneSound, new AudioClip(field.Name));
            }
        }

        effects = Make.Object("Effects", Root).AddComponent<EffectsController>();
        effects.tapParticles = Make.Particles("TapParticles", effects.transform);
        effects.smokeParticles = Make.Particles("SmokeParticles", effects.transform);
        effects.successParticles = Make.Particles("SuccessParticles", effects.transform);

        uiController = Make.Object("UIController", Root).AddComponent<UIController>();
        uiController.parentalGate = Make.Object("ParentalGate", uiController.transform).AddComponent<ParentalGate>();
        uiController.parentalGate.gateWindow = Make.Rect("GateWindow", uiController.parentalGate.transform).gameObject;
        // The gate and control components sit on active objects; only their windows start hidden.
        uiController.parentalGate.gateWindow.SetActive(false);
        uiController.parentalGate.titleText = Make.Text("Title", uiController.parentalGate.gateWindow.transform);
        uiController.parentalGate.questionText = Make.Text("Question", uiController.parentalGate.gateWindow.transform);
        uiController.parentalControl = Make.Object("ParentalControl", uiController.transform).AddComponent<ParentalControl>();
        uiController.parentalControl.controlWindow = Make.Rect("ControlWindow", uiController.parentalControl.transform).gameObject;
        uiController.parentalControl.controlWindow.SetActive(false);

        GameObject delegateObject = Make.Object("GameDelegate", Root);
        // GameDelegate and Introduction share one object, so they wake together.
        gameDelegate = delegateObject.AddComponent<GameDelegate>();
        introduction = delegateObject.AddComponent<Introduction>();
        uiManager = Make.Object("GameUIManager", Root).AddComponent<GameUIManager>();
        sceneLocation = Make.Object("SceneLocationController", Root).AddComponent<SceneLocationController>();

        ambientLight = Make.Object("AmbientLight", Root).AddComponent<AmbientLight>();
        ambientLight.ambientColor = new Gradient();
        // The gradient runs from white at 0 to (0.1, 0.1, 0.3) at 1 with alpha fixed at 1; with
        // Unity's default blending, 0.5 gives (0.55, 0.55, 0.65).
        ambientLight.ambientColor.SetKeys(
            new GradientColorKey[] { new GradientColorKey(Color.white, 0), new GradientColorKey(new Color(0.1f, 0.1f, 0.3f), 1) },
            new GradientAlphaKey[] { new GradientAlphaKey(1, 0) });
        // Keys at (0, 0) and (1, 1) with flat tangents give an eased curve that still passes 0.5
        // at 0.5.
        ambientLight.glowIntensity = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        ambientLight.glowMaterial = new Material("Glow");
        ambientLight.seaMaterial = new Material("Sea");
        ambientLight.hourToTurnOnLights = 0.5f;
        ambientLight.outdoorSunbeams = new ParticleSystem[] { Make.Particles("Sunbeams", ambientLight.transform) };
    }

    private void BuildCamera()
    {
        // The camera starts at (0, 5, -21) pitched 22 degrees, the same pose Make.Place gives the
        // hotel at y = 0, which is the starting location set in BuildPlaces.
        GameObject cameraObject = Make.Object("Main Camera", Root, new Vector3(0, 5, -21));
        cameraObject.transform.localRotation = Quaternion.Euler(new Vector3(22, 0, 0));
        camera = cameraObject.AddComponent<Camera>();
        // These camera components are handed to gameDelegate; touchRaycaster is the one Program
        // reads to tell whether touch is on.
        gameDelegate.touchRaycaster = cameraObject.AddComponent<PhysicsRaycaster>();
        gameDelegate.touchRaycaster2D = cameraObject.AddComponent<Physics2DRaycaster>();
        gameDelegate.mainCamera = cameraObject.AddComponent<BlurOptimized>();
        sceneLocation.cameraTransform = camera.transform;
    }

    private void BuildInterface()
    {
        // A plain RectTransform serves as the canvas; every interface group hangs from it.
        Transform canvas = Make.Rect("Canvas", Root);

        uiManager.MenuButton = Make.Image("MenuButton", canvas).gameObject;
        uiManager.GameIntroGroup = Make.Rect("GameIntro", canvas).gameObject;
        uiManager.GameIntroUpperBar = Make.Rect("UpperBar", uiManager.GameIntroGroup.transform);
        uiManager.GameIntroLowerBar = Make.Rect("LowerBar", uiManager.GameIntroGroup.transform);
        uiManager.ScreenshotsGroup = Make.Rect("Screenshots", canvas);
        uiManager.BuyButtonText = Make.Text("BuyButtonText", canvas);

        BackLocationButtonTap backButton = Make.Image("BackButton", canvas).gameObject.AddComponent<BackLocationButtonTap>();
        // buttonImage is the Image that Make.Image put on the same object.
        backButton.buttonImage = backButton.GetComponent<Image>();
        uiManager.backLocationButton = backButton.gameObject;

        RectTransform titleGroup = Make.Rect("GameTitle", canvas);
        title = titleGroup.gameObject.AddComponent<GameTitleController>();
        title.spotLightLImage = Make.Image("SpotLightL", titleGroup);
        // Each image's transform is cast to RectTransform, which holds because Make.Rect builds
        // every UI object with one.
        title.spotLightLTransform = (RectTransform)title.spotLightLImage.transform;
        title.spotLightRImage = Make.Image("SpotLightR", titleGroup);
        title.spotLightRTransform = (RectTransform)title.spotLightRImage.transform;
        title.backgroundTransform = Make.Rect("Background", titleGroup);
        title.backgroundLights1 = Make.Rect("Lights1", titleGroup).gameObject;
        title.backgroundLights2 = Make.Rect("Lights2", titleGroup).gameObject;
        title.leftPalm = Make.Rect("LeftPalm", titleGroup);
        title.rightPalm = Make.Rect("RightPalm", titleGroup);
        title.vacationTransform = Make.Rect("Vacation", titleGroup);
        title.hotelTransform = Make.Rect("Hotel", titleGroup);
        title.storiesImage = Make.Image("Stories", titleGroup);
        title.storiesTransform = (RectTransform)title.storiesImage.transform;
        title.buttonPlayImage = Make.Image("PlayButton", titleGroup);
        title.buttonPlayTransform = (RectTransform)title.buttonPlayImage.transform;
        uiManager.GameTitleGroup = titleGroup.gameObject;
        gameDelegate.GameTitle = title;

        RectTransform buyGroup = Make.Rect("BuyFullVersion", canvas);
        buyScreen = buyGroup.gameObject.AddComponent<BuyFullVersionController>();
        buyScreen.fullVersionScreenGroup = buyGroup;
        buyScreen.Background = Make.Image("Background", buyGroup);
        buyScreen.ParticleImage = Make.Image("Particle", buyGroup);
        buyScreen.ParticleTransform = (RectTransform)buyScreen.ParticleImage.transform;
        buyScreen.screenshotsGroup1 = Make.Rect("Screenshots1", buyGroup);
        buyScreen.screenshotsGroup2 = Make.Rect("Screenshots2", buyGroup);
        buyScreen.buyButtonText = Make.Text("Price", buyGroup);
        uiManager.BuyFullVersionGroup = buyGroup.gameObject;
        uiManager.BuyFullVersionController = buyScreen;

        RectTransform lockGroup = Make.Rect("LockFullVersion", canvas);
        // The lock screen is built inactive, while the other interface groups stay active.
        lockGroup.gameObject.SetActive(false);
        lockFullVersion = lockGroup.gameObject.AddComponent<LockFullVersion>();
        lockFullVersion.Background = Make.Image("Background", lockGroup);
        ((RectTransform)lockFullVersion.Background.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        lockFullVersion.lockTransform = Make.Rect("Lock", lockGroup);
        lockFullVersion.circleTransform = Make.Rect("Circle", lockGroup);
        uiManager.lockFullVersion = lockFullVersion;

        RectTransform selectorGroup = Make.Rect("LocationSelector", canvas);
        locationSelector = selectorGroup.gameObject.AddComponent<LocationSelectorUIController>();
        locationSelector.arrow = Make.Rect("Arrow", selectorGroup);
        locationSelector.mapIcon = Make.Image("MapIcon", selectorGroup);
        locationSelector.mainGroup = selectorGroup;
        locationSelector.selectorGroup = Make.Rect("Selector", selectorGroup);
        // Buttons follow the place order hotel, snow, park, beach, forest, the same order in which
        // BuildPlaces fills the selector's location fields.
        locationSelector.buttonHotel = Make.Button("Hotel", locationSelector.selectorGroup);
        locationSelector.buttonSnow = Make.Button("Snow", locationSelector.selectorGroup);
        locationSelector.buttonPark = Make.Button("Park", locationSelector.selectorGroup);
        locationSelector.buttonBeach = Make.Button("Beach", locationSelector.selectorGroup);
        locationSelector.buttonForest = Make.Button("Forest", locationSelector.selectorGroup);
        locationSelector.buttonToggleSelector = Make.Button("Toggle", selectorGroup);
        // This change button is stored on no field; it exists only as a child of the selector
        // group.
        LocationChangeButton selectorChange = Make.Object("LocationChange", selectorGroup).AddComponent<LocationChangeButton>();
        selectorChange.useLocationCurtain = true;
        uiManager.locationSelector = locationSelector;
        sceneLocation.locationSelectorController = locationSelector;

        RectTransform curtain = Make.Rect("Curtain", canvas);
        sceneLocation.locationCurtain = curtain;
        sceneLocation.curtainImages = new Image[] { Make.Image("CurtainLeft", curtain), Make.Image("CurtainRight", curtain) };
        sceneLocation.curtainBusGroup = Make.Rect("Buses", curtain);
        // Four bus objects, named Bus0 to Bus3, under the curtain's bus group.
        sceneLocation.curtainBuses = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            sceneLocation.curtainBuses[i] = Make.Rect("Bus" + i, sceneLocation.curtainBusGroup).gameObject;
        }

        RectTransform lightGroup = Make.Rect("AmbientLightSelector", canvas);
        ambientLightSelector = lightGroup.gameObject.AddComponent<AmbientLightSelectionUI>();
        ambientLightSelector.mainGroup = lightGroup;
        ambientLightSelector.ambientLight = ambientLight;
        // knobColor is a fresh Gradient with no keys set here.
        ambientLightSelector.knobColor = new Gradient();
        ambientLightSelector.sliderGroup = Make.Rect("Slider", lightGroup);
        ambientLightSelector.sliderBackground = Make.Image("SliderBackground", ambientLightSelector.sliderGroup);
        ambientLightSelector.sliderKnobWhite = Make.Image("KnobWhite", ambientLightSelector.sliderGroup);
        ambientLightSelector.sliderKnob = Make.Image("Knob", ambientLightSelector.sliderGroup);
        ambientLightSelector.sliderKnobTransform = (RectTransform)ambientLightSelector.sliderKnob.transform;
        // The knob's touch detector points back to the selector that owns it.
        ambientLightSelector.sliderKnob.gameObject.AddComponent<AmbientLightKnobTouchDetector>().ambientLightSelection = ambientLightSelector;
        ambientLightSelector.toggleAmbientLight = Make.Image("Toggle", lightGroup);
        ambientLightSelector.sliderCollapsedIcon = Make.Image("CollapsedIcon", lightGroup);
        uiManager.ambientLightSelector = ambientLightSelector;
    }

    private void BuildPlaces()
    {
        // Each place sits 50 above the previous one, from the hotel at y = 0 to the forest at y =
        // 200, so their camera poses differ only in height: the snow's is (0, 55, -21).
        Transform places = Make.Object("Locations", Root).transform;
        // The hotel's id is the literal 1; the others come from LocationType values.
        hotel = Place("Hotel", places, 1, 0);
        snow = Place("Snow", places, (int)LocationType.ROOM_WHEELS, 50);
        park = Place("Park", places, (int)LocationType.ROOM_DANCE, 100);
        beach = Place("Beach", places, (int)LocationType.ROOM_MARKET, 150);
        forest = Place("Forest", places, (int)LocationType.ROOM_GARDEN, 200);

        // Residents are placed in their place's local space; father, mother, son and bellboy are
        // kept for the introduction.
        father = Resident("Father", hotel, new Vector3(-0.5f, 0, -1), CharacterAge.Adult, CharacterGender.Male);
        mother = Resident("Mother", hotel, new Vector3(1.5f, 0, -1), CharacterAge.Adult, CharacterGender.Female);
        son = Resident("Son", hotel, new Vector3(0.5f, 0, -2), CharacterAge.Kid, CharacterGender.Male);
        bellboy = Resident("Bellboy", hotel, new Vector3(2.5f, 0, -5), CharacterAge.Adult, CharacterGender.Male);
        Resident("SnowGirl", snow, new Vector3(-1, 0, -8), CharacterAge.Kid, CharacterGender.Female);
        Resident("SnowGrandpa", snow, new Vector3(1, 0, -8), CharacterAge.Adult, CharacterGender.Male);
        Resident("ParkBaby", park, new Vector3(-1, 0, -8), CharacterAge.Baby, CharacterGender.Male);
        Resident("ParkTeen", park, new Vector3(1, 0, -8), CharacterAge.Teen, CharacterGender.Female);
        Resident("BeachMom", beach, new Vector3(-1, 0, -8), CharacterAge.Adult, CharacterGender.Female);
        Resident("BeachBoy", beach, new Vector3(1, 0, -8), CharacterAge.Kid, CharacterGender.Male);
        Resident("ForestDad", forest, new Vector3(-1, 0, -8), CharacterAge.Adult, CharacterGender.Male);
        Resident("ForestGirl", forest, new Vector3(1, 0, -8), CharacterAge.Teen, CharacterGender.Female);

        // HotelTop and the two doors are plain objects under the hotel handed to the introduction;
        // Program checks hotelTop against null after the intro.
        GameObject hotelTop = Make.Object("HotelTop", hotel.transform, new Vector3(0, 6, 2));
        Transform doorLeft = Make.Object("DoorL", hotel.transform, new Vector3(-2.35f, 0, 0)).transform;
        Transform doorRight = Make.Object("DoorR", hotel.transform, new Vector3(2.35f, 0, 0)).transform;

        // The taxi starts 47.5 to the left of the hotel's origin and 11.9 toward the camera.
        GameObject taxiObject = Make.Object("Taxi", hotel.transform, new Vector3(-47.5f, 0, -11.9f));
        taxi = taxiObject.AddComponent<TaxiController>();
        taxi.taxiDoor = Make.Object("Door", taxiObject.transform).transform;
        taxi.taxiTrunk = Make.Object("Trunk", taxiObject.transform).transform;
        taxi.storageDestinationGroup = Make.Object("TrunkStorage", taxiObject.transform).transform;
        // The trunk and the body are separate boxes; only the trunk box is stored on the taxi.
        taxi.trunkCollider = Make.Box(Make.Object("TrunkCollider", taxiObject.transform, new Vector3(0, 0.5f, 1.5f)), new Vector3(1.5f, 0.5f, 1));
        Make.Box(Make.Object("Body", taxiObject.transform, new Vector3(0, 0.75f, 0)), new Vector3(3, 1.5f, 1.8f));

        introduction.cameraTransform = camera.transform;
        introduction.taxiController = taxi;
        introduction.hotelTop = hotelTop;
        introduction.hotelDoorL = doorLeft;
        introduction.hotelDoorR = doorRight;
        introduction.father = father;
        introduction.mother = mother;
        introduction.son = son;
        introduction.bellboy = bellboy;
        introduction.closeDoorClip = new AudioClip("CloseDoor");
        introduction.ambientLight = ambientLight;

        sceneLocation.startingLocation = hotel;
        locationSelector.hotelLocation = hotel;
        locationSelector.snowLocation = snow;
        locationSelector.parkLocation = park;
        locationSelector.beachLocation = beach;
        locationSelector.forestLocation = forest;
        // Hotel and snow are the free places; BuildDock marks buttons free by the same two places.
        uiManager.freeLocations = new LocationController[] { hotel, snow };
    }

    private LocationController Place(string name, Transform parent, int locationId, float y)
    {
        LocationController location = Make.Place(name, parent, locationId, y);
        // Make.Place leaves the place inactive; turning it on here still wakes nothing while the
        // root is off, so the place wakes with everything else when Build turns the root on.
        location.gameObject.SetActive(true);
        return location;
    }

    private CharacterProperty Resident(string name, LocationController location, Vector3 localPosition, CharacterAge age, CharacterGender gender)
    {
        CharacterProperty character = Make.Character(name, location.transform, localPosition, age, gender, location);
        // As with Place, this only takes effect when Build turns the root on.
        character.gameObject.SetActive(true);
        return character;
    }

    /// <summary>
    /// The dock hangs in front of the camera: its strip of buttons at the bottom, the dock button at the
    /// right end, the drop area over the strip and the scroll arrows at both ends.
    /// </summary>
    private void BuildDock()
    {
        // The dock is a child of the camera, so it moves with the camera when the place changes.
        GameObject dockObject = Make.Object("CharacterDock", camera.transform);
        dock = dockObject.AddComponent<CharacterSelectionDock>();
        dock.bottomRightAnchor = Make.Object("BottomRightAnchor", dockObject.transform).transform;
        dock.bottomAnchor = Make.Object("BottomAnchor", dockObject.transform).transform;
        Transform dockGroup = Make.Object("DockGroup", dock.bottomAnchor).transform;
        dock.charactersGroup = Make.Object("Characters", dockGroup).transform;

        GameObject dockButton = Make.Object("DockButton", dockGroup);
        // The button's box is centred 0.3 above its object; Program taps that same offset to hit
        // it.
        Make.Box(dockButton, new Vector3(0.5f, 0.5f, 0.1f), new Vector3(0, 0.3f, 0));
        dockSlider = dockButton.AddComponent<CharacterSelectionDockSlider>();
        dockSlider.dock = dock;
        dockSlider.dockGroup = dockGroup;
        dock.dockButton = dockButton.transform;
        dock.slider = dockSlider;

        CharacterSelectionDetector detector = Make.Object("DropArea", dockGroup, new Vector3(0, 0.4f, 0.2f)).AddComponent<CharacterSelectionDetector>();
        // The drop area is 7 wide, from -3.5 to 3.5 along local x, so it also spans both arrows at
        // -2.6 and 2.6.
        Make.Box(detector.gameObject, new Vector3(7, 0.8f, 0.1f));
        detector.dock = dock;
        detector.positionDelta = 1;

        // The left arrow carries delta 1, the right one -1.
        dock.leftCharacterArrow = DockArrow("LeftArrow", dockGroup, -2.6f, 1);
        dock.rightCharacterArrow = DockArrow("RightArrow", dockGroup, 2.6f, -1);

        // Passing true also finds characters on inactive objects. Every character but the bellboy
        // gets a button, and a button counts as free only when its character lives in the hotel or
        // the snow: the father, mother, son and both snow residents.
        foreach (CharacterProperty character in root.GetComponentsInChildren<CharacterProperty>(true))
        {
            if (character != bellboy)
            {
                DockButton(character, character.characterLocation == hotel || character.characterLocation == snow);
            }
        }

        uiManager.characterSelectionDock = dockSlider;
        introduction.dockSlider = dockSlider;
        gameDelegate.characterSelectionDock = dock;
        sceneLocation.characterSelectionDock = dock;
    }

    private GameObject DockArrow(string name, Transform parent, float x, float delta)
    {
        GameObject arrow = Make.Object(name, parent, new Vector3(x, 0.4f, 0));
        Make.Box(arrow, new Vector3(0.3f, 0.3f, 0.1f));
        CharacterSelectionArrowTouchDetector detector = arrow.AddComponent<CharacterSelectionArrowTouchDetector>();
        detector.characterSelectionDock = dock;
        detector.delta = delta;
        return arrow;
    }

    private void DockButton(CharacterProperty character, bool isFree)
    {
        GameObject buttonObject = Make.Object(character.name + "Button", dock.charactersGroup);
        CharacterSelectionButton button = buttonObject.AddComponent<CharacterSelectionButton>();
        button.originalCharacter = character;
        button.isIncludedInFreeVersion = isFree;
        // The view copy is raised 0.4 and scaled to 0.3, and the touch detector sits at the same
        // height with a 0.6 by 0.7 box; Program drags from that detector to pull a character out.
        button.view = Make.Object("View", buttonObject.transform, new Vector3(0, 0.4f, 0));
        button.view.transform.localScale = Vector3.one * 0.3f;
        button.buttonTouchDetector = Make.Object("TouchDetector", buttonObject.transform, new Vector3(0, 0.4f, 0));
        Make.Box(button.buttonTouchDetector, new Vector3(0.6f, 0.7f, 0.1f));
        button.buttonTouchDetector.AddComponent<CharacterSelectionButtonTouchDetector>().dock = dock;
    }
}
