/*
 * Scene-level singleton that connects the game's state changes and store purchases to objects in
 * the scene. Start registers handlers on the GameManager state-changed event and the store
 * purchase-success event, hides the title and fetches the Introduction component. It then calls
 * the state handler once so the current state is applied right away, and starts looping background
 * music at full volume. The state handler enables the 3D and 2D touch raycasters only in Playing
 * and disables them in AppStart, Intro, GameTitle and Paused, so touches reach scene objects only
 * during play.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;
using UnityStandardAssets.ImageEffects;

public class GameDelegate : Singleton<GameDelegate>
{
    public GameTitleController GameTitle;
    public PhysicsRaycaster touchRaycaster;
    public Physics2DRaycaster touchRaycaster2D;
    public BlurOptimized mainCamera;
    public CharacterSelectionDock characterSelectionDock;

    public bool allowDrag = true;

    public const int kMessageLocationChanged = 50001;
    public const int kMessageLocationFinishedTransition = 50002;

    private Introduction introduction;

    public void PlayGame()
    {
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.GenericButton, SoundKitChannel.SFX_CHANNEL);
    }

    public void OnGameStartedAfterIntroduction()
    {
    }

    public void OnBuyFullVersionButtonTap()
    {
        GameManager.instance.storeKit.AskToBuy();
    }

    /// <summary>
    /// Runs only through the purchase-success subscription made in Start; it hides the buy screen
    /// and the full-version lock, then lets the character dock react.
    /// </summary>
    void OnUserBoughtFullVersion()
    {
        GameUIManager.instance.HideBuyScreen();
        GameUIManager.instance.lockFullVersion.HideLockFullVersion();
        characterSelectionDock.OnUserBoughtFullVersion();
    }

    void OnGameStateChanged()
    {
        switch(GameManager.instance.gameState)
        {
            case GameState.AppStart:
                touchRaycaster.enabled = false;
                touchRaycaster2D.enabled = false;
                break;
            case GameState.Intro:
                touchRaycaster.enabled = false;
                touchRaycaster2D.enabled = false;
                // The title is hidden here because the Intro state can follow the title screen,
                // and the introduction replaces it on screen.
                GameTitle.gameObject.SetActive(false);
                introduction.ShowIntroduction();
                break;
            case GameState.GameTitle:
                touchRaycaster.enabled = false;
                touchRaycaster2D.enabled = false;
                GameTitle.Show();
                break;
            case GameState.Playing:
                GameTitle.gameObject.SetActive(false);
                touchRaycaster.enabled = true;
                touchRaycaster2D.enabled = true;
                GameUIManager.instance.HideGameTitle();
                break;
            case GameState.Paused:
                touchRaycaster.enabled = false;
                touchRaycaster2D.enabled = false;
                break;
            // Any other state leaves the raycasters and the title exactly as they were.
            default:
                break;
        }
    }

    void Awake()
    {
    }

    void Start()
    {
        UIController.instance.AddCameraBlur(mainCamera);

        GameManager.instance.gameStateChanged += OnGameStateChanged;
        GameManager.instance.storeKit.onStorePurchaseSuccess += OnUserBoughtFullVersion;

        GameTitle.gameObject.SetActive(false);
        // This must be fetched before the OnGameStateChanged call below, because the Intro case
        // calls ShowIntroduction on it.
        introduction = GetComponent<Introduction>();

        // Without this call, the state that was current before the subscription would never be
        // applied, and the raycasters would keep their scene settings.
        OnGameStateChanged();

        SceneSound.instance.musicSource = GameManager.instance.soundKit.PlayClip(SceneSound.instance.backgroundMusic, SoundKitChannel.MUSIC_CHANNEL);
        SceneSound.instance.musicSource.loop = true;
        SceneSound.instance.musicSource.volume = 1;
    }

}
