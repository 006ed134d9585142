/*
 * Drives the in-game UI from the game state held by GameManager. Taps on the play, home, parental
 * control and back buttons either change that state or hand off to other controllers.
 * OnGameStateChanged, subscribed in Start, shows or hides the location and ambient light
 * selectors, the menu button and the back button for each new state. The manager also animates the
 * intro letterbox bars, and closing them is what moves the game to Playing. It shows or hides the
 * full version lock by checking the current location against freeLocations, with the shared
 * isShowingFreeVersionLock flag keeping it from being shown or hidden twice.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;
using UnityEngine.UI;

public class GameUIManager : Singleton<GameUIManager> {

	[Header ("View Elements")]
    public GameObject MenuButton;

	[Header ("View Windows")]
	public GameObject GameTitleGroup;

	[Header ("Full Version")]
	public GameObject BuyFullVersionGroup;
	public Text BuyButtonText;
	public RectTransform ScreenshotsGroup;
	public LockFullVersion lockFullVersion;

	public BuyFullVersionController BuyFullVersionController;

	[Header ("Game Intro")]
	public Introduction Introduction;
	public GameObject GameIntroGroup;

	public RectTransform GameIntroLowerBar;
	public RectTransform GameIntroUpperBar;

	[Header ("Back Location Button")]
	public GameObject backLocationButton;

	[Header ("Selectors")]
	public LocationSelectorUIController locationSelector;
    public AmbientLightSelectionUI ambientLightSelector;
    public CharacterSelectionDockSlider characterSelectionDock;

	private bool isMovingRooms;
	private bool isShowingBlur;
	private bool isShowingBackground;
	/// <summary>
	/// Shared by the lock show and hide methods and HideFullVersionAd, so each acts only when the
	/// lock is in the opposite state; it starts false.
	/// </summary>
	private bool isShowingFreeVersionLock;

	/// <summary>
	/// Cleared on the first change to Intro; until then a tap on Play starts the intro instead of
	/// the game.
	/// </summary>
	private bool isFirstTime = true;

	/// <summary>
	/// Locations where the lock stays off, compared by reference against the current location.
	/// </summary>
	[Header("Locations Included in Free Version")]
	public LocationController[] freeLocations;
	
	public void ShowBuyScreen() {

		BuyFullVersionController.gameObject.SetActive(true);
		BuyFullVersionController.ShowBuyFullVersionScreen();
		
	}

	public void HideBuyScreen()
	{
		MenuButton.SetActive(true);

		BuyFullVersionController.HideBuyFullVersionScreen();
	}

	/// <summary>
	/// The first tap goes to Intro. Once Intro has been entered, isFirstTime is false and later
	/// taps go straight to Playing. The button sound plays either way.
	/// </summary>
	public void OnTapOnPlayButton() {
		if (isFirstTime) {
			GameManager.instance.SetGameState(GameState.Intro);
		} else {
			GameManager.instance.SetGameState(GameState.Playing);
		}
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.GenericButton, SoundKitChannel.SFX_CHANNEL);
    }

	public void OnTapOnHomeButton() {
        // Taps are ignored while the touch raycaster is off, so in that time the button does
        // nothing, not even its sound.
        if (!GameDelegate.instance.touchRaycaster.enabled) {
            return;
        }
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.CloseWindow, SoundKitChannel.SFX_CHANNEL);
        GameManager.instance.SetGameState(GameState.GameTitle);
    }

    public void OnTapOnParentalControlButton() {
        UIController.instance.parentalGate.Show("ParentalControl", UIController.instance.parentalControl.Show);
    }

    public void OnTapOnBackToButton() {
        // A horizontal camera move takes precedence over a plain back button; when the current
        // location has neither, the tap does nothing.
        if (SceneLocationController.instance.actualLocation.backLocationHorizontalMovement != null) {
            SceneLocationController.instance.actualLocation.backLocationHorizontalMovement.MoveCameraAndChangeLocation();
        } else if (SceneLocationController.instance.actualLocation.backLocationButton != null) {
            SceneLocationController.instance.actualLocation.backLocationButton.ChangeLocation();
        }
    }

    public void ShowBackLocationButton() {
        backLocationButton.SetActive(true);
    }

    public void HideBackLocationButton() {
        backLocationButton.SetActive(false);
    }

	public void HideMenuButtonForIntroduction() {
        MenuButton.SetActive(false);
	}

	public void HideGameTitle() {
        MenuButton.SetActive(true);
    }

	public void HideBuyFullVersion() {

	}

	public void ShowGameIntroBars() {
		GameIntroGroup.SetActive(true);
		// Both bars grow to full size in 0.5 s; the group is turned on first so the tweens are
		// visible.
		GameIntroUpperBar.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.InOutQuint);
		GameIntroLowerBar.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.InOutQuint);
	}

	public void HideGameIntroBars() {
		GameIntroUpperBar.DOScale(new Vector3(1, 0, 1), 0.5f).SetEase(Ease.InOutQuint);
		// Only the lower bar's tween carries the callback, but both bars run 0.5 s with the same
		// ease, so it fires as both reach zero height. The group is turned off and the state set
		// to Playing only then, after the game-start notice.
		GameIntroLowerBar.DOScale(new Vector3(1, 0, 1), 0.5f).SetEase(Ease.InOutQuint).OnComplete(() => 
				{
				GameDelegate.instance.OnGameStartedAfterIntroduction();
				GameIntroGroup.SetActive(false);
				GameManager.instance.SetGameState(GameState.Playing);
			});
	}

	public void HideLockScreenIfNeeded () {
        bool shouldHide = false;
        // A linear scan over freeLocations that stops at the first match. The lock is hidden only
        // if the current location is free and the lock is showing.
        for (int i = 0; i < freeLocations.Length; i++) {
            if (SceneLocationController.instance.actualLocation == freeLocations[i]) {
                shouldHide = true;
                break;
            }
        }

        if (shouldHide && isShowingFreeVersionLock) {
            lockFullVersion.HideLockFullVersion();
            isShowingFreeVersionLock = false;
        }
    }

	/// <summary>
	/// Counterpart of HideLockScreenIfNeeded: shows the lock when the current location is not in
	/// freeLocations and the lock is not showing yet. The lock turns itself off when hidden, so it is
	/// turned on first.
	/// </summary>
	public void ShowLockScreenIfNeeded () {
        // Returning early on a free location leaves the lock as it is.
        for (int i = 0; i < freeLocations.Length; i++) {
            if (SceneLocationController.instance.actualLocation == freeLocations[i]) {
                return;
            }
        }

        if (!isShowingFreeVersionLock) {
            lockFullVersion.gameObject.SetActive(true);
            lockFullVersion.ShowLockFullVersion();
            isShowingFreeVersionLock = true;
        }
    }

	private void HideFullVersionAd()
	{
		if (isShowingFreeVersionLock) {
			BuyFullVersionController.HideBuyFullVersionScreen();

			UIController.instance.HideBlur(false);
			isShowingFreeVersionLock = false;
			// Slides the group up to local Y 3000 over 1 s and deactivates it only when the slide
			// ends, while the menu button moves to anchored X 160 over the same second; the buy
			// screen and blur are hidden at once.
			BuyFullVersionGroup.transform.DOLocalMoveY(3000, 1).SetEase(Ease.InOutQuad).OnComplete(() => {
				BuyFullVersionGroup.SetActive(false);
			});
			MenuButton.GetComponent<RectTransform>().DOAnchorPosX(160, 1f).SetEase(Ease.InOutQuad);

		}
	}

    private void OnGameStateChanged() {
        // Runs on every gameStateChanged event and once from Start; states other than the four
        // listed change nothing here.
        switch (GameManager.instance.gameState) {
            case GameState.Intro:
                isFirstTime = false;
                break;

			case GameState.Paused:
                locationSelector.Hide();
                ambientLightSelector.Hide();
				break;

            case GameState.GameTitle:
                locationSelector.Hide();
                ambientLightSelector.Hide();
                MenuButton.SetActive(false);
                HideBackLocationButton();
                break;

            case GameState.Playing:
                locationSelector.Show();
                ambientLightSelector.Show();
                // The button is shown only when the location has a plain back button, so a
                // location with only a horizontal move gets no button here.
                if (SceneLocationController.instance.actualLocation.backLocationButton != null)
                {
                    GameUIManager.instance.ShowBackLocationButton();
                }
                break;

            default:
                break;
        }
    }

	/// <summary>
	/// Every panel starts hidden; the button and state handlers turn the needed ones on later.
	/// </summary>
	void Awake () {
        MenuButton.SetActive(false);
		GameTitleGroup.SetActive(false);
		BuyFullVersionGroup.SetActive(false);

		GameIntroGroup.SetActive(false);
	}
	
	void Start () {

        // Subscribes, then calls the handler once to act on the state already set. The hides below
        // run after that call, so the back button and both selectors end up hidden whatever that
        // state is.
        GameManager.instance.gameStateChanged += OnGameStateChanged;
        
		OnGameStateChanged();

        HideBackLocationButton();

        locationSelector.Hide();
        ambientLightSelector.Hide();
    }


}
