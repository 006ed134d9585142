/*
 * Builds scene objects one call at a time, each parented to a given transform with its local pose
 * kept, and returns the component the caller will wire next. The UI helpers stack: Text and Image
 * start from Rect, and Button starts from Image. Place, Item and Character build their objects
 * inactive and fill in fields. Character calls Item, widens its touch detector, adds body-part
 * boxes through BodyPart and attaches the character components. Nothing here turns on what
 * Inactive creates, so the caller chooses when those components wake.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small builders for scene objects, as the scene file would hold them: objects, UI rectangles and
/// images, colliders, and the interactables and characters the game drags around.
/// </summary>
public static class Make
{
    /// <summary>
    /// Creates an active object; a component added to it afterwards wakes as soon as it is added,
    /// unless something up the parent chain is inactive.
    /// </summary>
    public static GameObject Object(string name, Transform parent, Vector3 localPosition = default(Vector3))
    {
        GameObject gameObject = new GameObject(name);
        // Passing false keeps the new object's local transform, so the localPosition set next is
        // measured from parent.
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    /// <summary>
    /// An object that stays inactive, so its components wake only when the caller turns it on.
    /// </summary>
    public static GameObject Inactive(string name, Transform parent, Vector3 localPosition = default(Vector3))
    {
        GameObject gameObject = new GameObject(name);
        // Deactivated before parenting and before any component is added, so nothing added later
        // wakes until the caller turns the object on.
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    public static RectTransform Rect(string name, Transform parent)
    {
        // Passing typeof(RectTransform) gives the object a RectTransform as its transform, which
        // makes the cast on the return valid.
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent, false);
        return (RectTransform)gameObject.transform;
    }

    public static Image Image(string name, Transform parent)
    {
        return Rect(name, parent).gameObject.AddComponent<Image>();
    }

    public static Text Text(string name, Transform parent)
    {
        return Rect(name, parent).gameObject.AddComponent<Text>();
    }

    public static Button Button(string name, Transform parent)
    {
        // The button is built on an Image object, so that object carries an Image as well.
        return Image(name, parent).gameObject.AddComponent<Button>();
    }

    public static BoxCollider Box(GameObject gameObject, Vector3 size, Vector3 center = default(Vector3))
    {
        // Each call adds another BoxCollider; calling it twice on one object leaves two boxes on
        // it.
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        return box;
    }

    public static ParticleSystem Particles(string name, Transform parent)
    {
        return Object(name, parent).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// A place at height y, built inactive: its camera pose, an "Interactables" group and a backdrop that
    /// scrolls it.
    /// </summary>
    public static LocationController Place(string name, Transform parent, int locationId, float y)
    {
        // The place sits at (0, y, 0) under parent; its backdrop is 2 above and 5 behind it, a 60
        // by 30 box only 0.1 thick.
        GameObject place = Inactive(name, parent, new Vector3(0, y, 0));
        Object("Interactables", place.transform);
        GameObject backdrop = Object("Backdrop", place.transform, new Vector3(0, 2, 5));
        Box(backdrop, new Vector3(60, 30, 0.1f));

        LocationController location = place.AddComponent<LocationController>();
        location.locationId = locationId;
        location.allowScroll = true;
        // The camera pose follows the place's height: for y = 50 it is (0, 55, -21), pitched 22.
        location.cameraPosition = new Vector3(0, y + 5, -21);
        location.cameraHorizontalRotation = 22;
        location.locationAmbiance = new AudioClip(name + "Ambiance");
        // Empty arrays rather than null for the lists the place holds.
        location.visibleLocations = new LocationController[0];
        location.locationEvents = new UnityEvent[0];
        // LocationNavigation goes on the backdrop, the object that carries the large box.
        location.locationNavigation = backdrop.AddComponent<LocationNavigation>();
        return location;
    }

    /// <summary>
    /// An interactable with its view, touch detector (a box of the given size around the view),
    /// rigidbody and colliders, built inactive: add its properties, then turn it on.
    /// </summary>
    public static Interactable Item(string name, Transform parent, Vector3 localPosition, InteractableType type = InteractableType.Generic, float size = 0.5f)
    {
        GameObject item = Inactive(name, parent, localPosition);
        Interactable interactable = item.AddComponent<Interactable>();
        interactable.interactableType = type;
        interactable.view = Object("View", item.transform);
        interactable.touchDetector = Object("TouchDetector", item.transform);
        // The touch box measures size on every side, 0.5 by default, centred on the detector.
        Box(interactable.touchDetector, Vector3.one * size);
        interactable.interactableRigidbody = item.AddComponent<Rigidbody>();
        // All three small boxes sit on the item's own object; only the third is made a trigger,
        // the other two stay solid.
        interactable.surfaceCollider = Box(item, Vector3.one * 0.05f);
        interactable.betweenInteractablesCollider = Box(item, Vector3.one * 0.05f);
        interactable.betweenInteractablesTrigger = Box(item, Vector3.one * 0.05f);
        interactable.betweenInteractablesTrigger.isTrigger = true;
        return interactable;
    }

    /// <summary>
    /// A character standing at localPosition, built inactive. Its body-part detectors, in the order the
    /// drag code reads them, are the left arm, right arm, head, face and whole body; the face is on the
    /// side facing the camera (-z).
    /// </summary>
    public static CharacterProperty Character(string name, Transform parent, Vector3 localPosition, CharacterAge age, CharacterGender gender, LocationController location)
    {
        // Built through Item as a Character-type interactable, so its touch detector already holds
        // the default 0.5 box.
        Interactable interactable = Item(name, parent, localPosition, InteractableType.Character);
        GameObject character = interactable.gameObject;
        Transform view = interactable.view.transform;
        view.gameObject.AddComponent<Animator>();
        // A second, body-sized box goes on the same touch detector: 1.6 tall and centred 0.8 up,
        // so it spans from the feet to 1.6, and shifted 0.1 in z.
        Box(interactable.touchDetector, new Vector3(0.6f, 1.6f, 0.3f), new Vector3(0, 0.8f, 0.1f));

        CharacterProperty property = character.AddComponent<CharacterProperty>();
        property.characterAge = age;
        property.characterGender = gender;
        property.characterLocation = location;
        // Containers hang from the view at fixed heights; the mouth and beard are 0.2 toward -z,
        // the face side.
        property.containerHandL = Object("HandL", view, new Vector3(-0.35f, 0.7f, 0)).transform;
        property.containerHandR = Object("HandR", view, new Vector3(0.35f, 0.7f, 0)).transform;
        property.containerHead = Object("Head", view, new Vector3(0, 1.55f, 0)).transform;
        property.containerMouth = Object("Mouth", view, new Vector3(0, 1.45f, -0.2f)).transform;
        property.containerHair = Object("Hair", view, new Vector3(0, 1.75f, 0)).transform;
        property.containerBeard = Object("Beard", view, new Vector3(0, 1.4f, -0.2f)).transform;
        // The beard container starts hidden.
        property.containerBeard.gameObject.SetActive(false);
        // The eye containers are left at the view's origin.
        property.containerEyesNormal = Object("EyesNormal", view).transform;
        property.containerEyesSmile = Object("EyesSmile", view).transform;
        property.containerEyesSuprise = Object("EyesSurprise", view).transform;
        // The body-part boxes are children of the character object, not of the view.
        property.touchDetectors = new Collider[] {
            BodyPart("LeftArm", character.transform, new Vector3(-0.35f, 1f, 0), new Vector3(0.2f, 0.6f, 0.2f)),
            BodyPart("RightArm", character.transform, new Vector3(0.35f, 1f, 0), new Vector3(0.2f, 0.6f, 0.2f)),
            BodyPart("HeadDetector", character.transform, new Vector3(0, 1.6f, 0), new Vector3(0.4f, 0.4f, 0.4f)),
            BodyPart("FaceDetector", character.transform, new Vector3(0, 1.5f, -0.22f), new Vector3(0.3f, 0.25f, 0.05f)),
            BodyPart("Body", character.transform, new Vector3(0, 0.8f, 0), new Vector3(0.5f, 1f, 0.3f))
        };

        character.AddComponent<CharacterStateController>();
        character.AddComponent<CharacterOutfit>();
        CharacterAppearance appearance = character.AddComponent<CharacterAppearance>();
        appearance.hairColor = new Material("Hair");
        appearance.alternativeHairColor = new Material("HairDyed");
        // Hair and skin renderers start on the base materials; the alternative materials are only
        // stored on the appearance.
        appearance.hairRenderers = new Renderer[] { property.containerHair.gameObject.AddComponent<Renderer>() };
        appearance.hairRenderers[0].sharedMaterial = appearance.hairColor;
        appearance.skinColor = new Material("Skin");
        appearance.alternativeSkinColor = new Material("SkinTanned");
        appearance.skinRenderers = new Renderer[] { view.gameObject.AddComponent<Renderer>() };
        appearance.skinRenderers[0].sharedMaterial = appearance.skinColor;
        character.AddComponent<CharacterVoices>().pickupVoice = new AudioClip(name + "Voice");
        character.AddComponent<CharacterTouchEvents>();
        character.AddComponent<CharacterShadowController>().shadow = Object("Shadow", character.transform);
        return property;
    }

    /// <summary>
    /// Creates a child at localPosition with a box of the given size centred on it, and returns
    /// that box.
    /// </summary>
    private static Collider BodyPart(string name, Transform parent, Vector3 localPosition, Vector3 size)
    {
        return Box(Object(name, parent, localPosition), size);
    }
}
