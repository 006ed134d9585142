/*
 * Holds the audio references one scene uses, all assigned in the Inspector: two AudioSources plus
 * clips for music, interface actions and location events. It derives from Singleton<SceneSound>,
 * has no methods and plays nothing itself, so other code must read these fields and drive the
 * sources.
 */
using UnityEngine;
using ZenraNia;

/// <summary>
/// The scene's sound effects, set in the Inspector, and the two long-lived sources: the background music
/// and the current location's ambiance.
/// </summary>
public class SceneSound : Singleton<SceneSound>
{
    /// <summary>
    /// Nothing here assigns a clip to either source or starts it, so any slot left empty in the
    /// Inspector stays null.
    /// </summary>
    public AudioSource musicSource;
    public AudioSource ambianceSource;

    /// <summary>
    /// Header only puts a caption above the following fields in the Inspector and leaves their
    /// values unchanged.
    /// </summary>
    [Header("Music")]
    public AudioClip backgroundMusic;

    [Header("User Interface")]
    public AudioClip GenericButton;
    public AudioClip CloseWindow;
    public AudioClip ChangeRoom;
    public AudioClip OnDrag;
    public AudioClip OnTapSound;
    public AudioClip OnSuccess;
    public AudioClip OnLiquidRefill;
    public AudioClip characterCaptured;
    public AudioClip busHorn;

    [Header("Locations")]
    public AudioClip treeLeaves;
    public AudioClip beachParrot;
    public AudioClip bearLookSides;
    public AudioClip bearOpensMouth;
    public AudioClip bearEatsAndSleeps;
    public AudioClip fireOff;
    public AudioClip fireStocking;
    public AudioClip smokeBurst;
    public AudioClip forestOwlTap;
    public AudioClip hiveOnTap;
    public AudioClip hiveOnFall;
    public AudioClip hiveWithBees;
    public AudioClip iceCracking;
    public AudioClip mushroomCooking;
    public AudioClip mushroomCooked;
    public AudioClip squirrelOnTap;
    public AudioClip squirrelCameOut;
    public AudioClip taxiOpensDoor;
    public AudioClip taxiOpensTrunk;
    public AudioClip taxiClosesDoor;
    public AudioClip taxiClosesTrunk;
    public AudioClip taxiDrivesAway;
    public AudioClip wrapGift;
}
