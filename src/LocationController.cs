using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One scene location. It owns camera limits, the characters inside, one-shot spawnables, entry
/// events and ambiance audio.
/// </summary>
public class LocationController : MonoBehaviour, ILocationTransition
{
    [Header("Location Information")]
    // ID CHARACTER TO IDENTIFY OF THIS LOCATION
    public int locationId;
    // ALLOW SCROLL IN THIS LOCATION
    public bool allowScroll;
    // CAMERA SCROLL CENTER POSITION
    public float locationCenter;
    // TELL IF LOCATION CAN ROTATE CAMERA VIEW
    public bool allowRotation;
    // SCROLL RANGE OF CAMERA MOVEMENT
    public float locationMinScroll { get; private set; }
    public float locationMaxScroll { get; private set; }

    // FOR EDITOR LOCATIONS
    public float locationMinCameraDistance = -2;
    public float locationMaxCameraDistance = 2;

    [Header("Location Ambiance Clip")]
    // AMBIANCE SOUND START OF LOCATION
    public AudioClip locationAmbiance;
    // AUDIO CLIPS PLAY RANDOMLY IN THIS LOCATIONS
    public AudioClip[] locationRandomClips;
    // ARRAY OF SOURCES TO USE IN THIS LOCATION
    private AudioSource[] locationAudioSources;
    // SAVE NUMBER ASSIGNED TO SOURCES IN THIS LOCATION
    private int locationAudioSourcesAssigned;
    // HOLD TIME TO PLAY A RANDOM ASSIGNED SOUND
    public float averageDelayBetweenRandomClips;
    // AUDIOSOURCE TO PLAY RANDOM SOUNDS
    private AudioSource locationRandomSoundsSource;
    // TWEEN TO DELAY RANDOM SOUNDS
    private Tween delayedRandomSound;


    [Header("Camera Transform values on Location")]
    [Space(12)]
    // CAMERA POSITION
    public Vector3 cameraPosition;
    // CAMERA euler X ROTATION
    public float cameraHorizontalRotation;
    // CAMERA euler Y ROTATION
    public float cameraVerticalRotation;
    // IF WE WANT TO ROTATE THE CAMERA BASED ON THE NEW LOCATION CHANGE BUTTON
    public bool rotatePivotOnLocationChange = false;



    [Header("Location Navigation Component")]
    [Space(12)]
    // CHARACTER NAVIGATION CONTROLLER
    public LocationNavigation locationNavigation;

    // PARENT TO INTERACTABLES
    public Transform interactablesGroup { get; private set; }

    [Space(12)]
    [Header("Other Visible Locations")]
    // LIST OF LOCATIONS VISIBLES THROW THE ACTUAL LOCATION VISION
    public LocationController[] visibleLocations;

    // LIST OF CHARACTERS IN LOCATION
    // NEED THIS ADJUST OF PUBLIC VISIBILITY, BECAUSE OF THE DRAG AND DROP CONTROLLER
    [HideInInspector]
    public List<CharacterProperty> locationCharacters = new List<CharacterProperty>();
    // SPAWN LIST IN THE LOCATION
    private List<ILocationSpawnable> spawnList = new List<ILocationSpawnable>();

    ILocationTransition[] locationTransitions;
    LocationChangeButton[] locationChangeButtons;

    [Space(12)]
    [Header("Back Location Button")]
    // BUTTON TO RETURN FOR THE LAST LOCATION
    public LocationChangeButton backLocationButton;
    // BACK BUTTON HORIZONTAL MOVEMENT CONTROLLER
    public LocationChangeHorizontalMovement backLocationHorizontalMovement;

    [Space(12)]
    [Header("Methods To Call On Location Enter")]
    // EVENTS CALL ON START LOCATION
    public UnityEvent[] locationEvents;

    // STATE INTERFACE IN THIS LOCATION
    public ILocationState locationState;

    // IS CURTAIN OPEN BETWEEN CAMERA AND LOCATION
    [HideInInspector]
    public bool isCurtainOpen = true;

    // ADD INTERACTABLE TO POSITION IN SPAWN THAT SHOULD APPEAR ON LOCATION
    public void AddSpawnableToList(ILocationSpawnable spawnable)
    {
        spawnList.Add(spawnable);
    }
    void ILocationTransition.OnLocationChangeEnd(LocationController location)
    {

    }

    void ILocationTransition.OnLocationChangeStart(LocationController location)
    {

    }
    void ILocationTransition.OnLocationEntered(LocationController location)
    {
        // Walks backwards so RemoveAt keeps earlier indices valid. Each spawnable fires once and
        // is then removed.
        for (int i = spawnList.Count - 1; i >= 0; i--)
        {
            spawnList[i].OnLocationEntered();
            spawnList.RemoveAt(i);
        }
    }

    // WHEN USER GETS THE LOCATION FOR THE FIRST TIME
    public void OnLocationEntered()
    {
        // Activation happens first, so entry callbacks and restored characters run on an active
        // object.
        gameObject.SetActive(true);
        for (int i = 0; i < locationTransitions.Length; i++)
        {
            locationTransitions[i].OnLocationEntered(this);
        }

        for (int i = 0; i < locationCharacters.Count; i++)
        {
            // GET BACK ALL CHARACTERS FROM THE DOCK IF THEY ARE THERE
            locationCharacters[i].RestoreCharacterFromDock();
        }

        // PLAY EVENTS ONLY IF WE ENTER IN THE ACTUAL LOCATION WHEN IT IS OPENED
        if (SceneLocationController.instance.actualLocation == this)
        {
            for (int i = 0; i < locationEvents.Length; i++)
            {
                locationEvents[i].Invoke();
            }
        }

        // PLAY RANDOM AMBIANCE SOUNDS
        PlayRandomAmbianceSounds();
    }

    // CHECK IF THE CHARACTER IS IN THE LOCATION
    public bool CheckIfCharacterIsInLocation(CharacterProperty character)
    {
        // A character counts as present if it is in this list or in any visible location's list.
        if (locationCharacters.Contains(character))
        {
            return true;
        }
        else
        {
            // VERIFY IN ALL VISIBLE ZONES
            for (int i = 0; i < visibleLocations.Length; i++)
            {
                if (visibleLocations[i].locationCharacters.Contains(character))
                {
                    return true;
                }
            }
            return false;
        }
    }

    // GOT NEW CHARACTER TO THIS LOCATION
    public void OnCharacterJoined(CharacterProperty character, bool isCaptured = false)
    {
        // A captured character keeps its captor parent and is only added to the list.
        if (!isCaptured)
        {
            character.transform.SetParent(transform);
        }

        // The Contains check keeps entries unique when the join is repeated, for example from
        // Start and later from a move.
        if (!locationCharacters.Contains(character))
        {
            locationCharacters.Add(character);
        }
    }

    // LOSE CHARACTER FROM THE LOCATION
    public void OnCharacterLeft(CharacterProperty character)
    {
        locationCharacters.Remove(character);
        // LIMPAR A REFERENCIA DO ULTIMO LOCAL DO PERSONAGEM
        character.characterLocation = null;
    }

    public void OnLocationChangeStart()
    {
        for (int i = 0; i < locationTransitions.Length; i++)
        {
            locationTransitions[i].OnLocationChangeStart(this);
        }

        for (int i = 0; i < locationChangeButtons.Length; i++)
        {
            // Arrows stay off during a transition so no second change can start.
            locationChangeButtons[i].SetArrowEnabled(false);
        }
    }

    public void OnLocationChangeEnd()
    {
        for (int i = 0; i < locationTransitions.Length; i++)
        {
            locationTransitions[i].OnLocationChangeEnd(this);
        }


        for (int i = 0; i < locationChangeButtons.Length; i++)
        {
            // Arrows come back only on the location that is now current.
            locationChangeButtons[i].SetArrowEnabled(SceneLocationController.instance.actualLocation == this);
        }
    }

    // GET AUDIO SOURCE AVAILABLE FOR THIS LOCATION
    public AudioSource GetAvailableAudioSource()
    {
        // Hands out sources in a round-robin. It returns null with no sources, and the index wraps
        // to 0 after the last one.
        AudioSource locationAudioSource = null;

        if (locationAudioSources.Length > locationAudioSourcesAssigned)
        {
            locationAudioSource = locationAudioSources[locationAudioSourcesAssigned];
        }
        locationAudioSourcesAssigned++;
        if (locationAudioSourcesAssigned >= locationAudioSources.Length)
        {
            locationAudioSourcesAssigned = 0;
        }
        return locationAudioSource;
    }



    public void StopRandomAmbianceSounds()
    {
        if (locationRandomSoundsSource != null)
        {
            locationRandomSoundsSource.Stop();
        }
        if (delayedRandomSound != null)
        {
            delayedRandomSound.Kill();
        }
    }
    public void PlayRandomAmbianceSounds()
    {
        // The source exists only when random clips were set in Awake, so with none this does
        // nothing.
        if (locationRandomSoundsSource != null)
        {
            int clipIndex = Random.Range(0, locationRandomClips.Length);
            locationRandomSoundsSource = GameManager.instance.soundKit.PlayClip(locationRandomClips[clipIndex], locationRandomSoundsSource);
            // Wait is random between half and twice the average. An average of 10 gives 5 to 20
            // seconds.
            float delay = Random.Range(averageDelayBetweenRandomClips * 0.5f, averageDelayBetweenRandomClips * 2f);
            // Reschedules itself, so the loop runs until StopRandomAmbianceSounds kills the tween.
            delayedRandomSound = DOVirtual.DelayedCall(delay, PlayRandomAmbianceSounds);
        }
    }




    void Awake()
    {
        interactablesGroup = transform.Find("Interactables");
        locationChangeButtons = GetComponentsInChildren<LocationChangeButton>();
        locationAudioSources = GetComponents<AudioSource>();
        locationTransitions = GetComponents<ILocationTransition>();
        locationNavigation.SetLocationController(this);
        locationState = GetComponent<ILocationState>();


        // Widens the scroll range on screens narrower than 2.16. At 16:9, about 1.78:
        // (1.78-2.16)*-1.2*2 ≈ 0.91, so the defaults -2/2 become about -2.91/2.91. Wider screens
        // narrow it.
        float screenRate = (float)Screen.width / (float)Screen.height;
        locationMinScroll = locationMinCameraDistance - ((screenRate - 2.16f) * -1.2f * 2f);
        locationMaxScroll = locationMaxCameraDistance + ((screenRate - 2.16f) * -1.2f * 2f);

        SceneLocationController.instance.AddLocation(this);

        // The extra source is added after GetComponents, so it stays out of the round-robin pool.
        if (locationRandomClips != null && locationRandomClips.Length > 0)
        {
            locationRandomSoundsSource = gameObject.AddComponent<AudioSource>();
        }
    }
}
