/*
 * Runs the full-version purchase screen. ShowBuyFullVersionScreen puts the store price on the buy
 * button and hides the lock icons, the location and light selectors and the back button. It then
 * slides the panel down from y 2000 to 0. HideBuyFullVersionScreen brings those back and slides
 * the panel up again. While the object is enabled, particle tweens loop and Update scrolls two
 * screenshot strips to the left.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.UI;

public class BuyFullVersionController : MonoBehaviour {
	public RectTransform fullVersionScreenGroup;
	public Image Background;
	public Image ParticleImage;
	public RectTransform ParticleTransform;

	// Screenshots
	[Header ("Screenshots Slides")]
	[Space (12f)]
	public RectTransform screenshotsGroup1;
	public RectTransform screenshotsGroup2;

	// Price Button
	public Text buyButtonText;

	// Tweener
	private Tweener fadeTweener;
	/// <summary>
	/// These handles are kept so ResetTweener can kill the running particle tweens before a restart
	/// or when the object is disabled.
	/// </summary>
	private Tweener color1Tweener;
	private Tweener color2Tweener;
	private Tweener color3Tweener;
	private Tweener color4Tweener;
	private Tweener color5Tweener;
	private Tweener scaleTweener;

	//Color of Particle
	public Color Color1 = Color.yellow;
	public Color Color2 = Color.green;
	public Color Color3 = Color.cyan;
	public Color Color4 = Color.magenta;
	public Color Color5 = Color.red;

	//Actual Screenshot index
	int actualScreenshot = 0;

	//true if screenshot is moving to the right
	bool isMovingScreenshot = false;

	private void OnEnable() {
		EmitParticle ();
	}

	private void OnDisable(){
		ResetTweener ();
	}

	/// <summary>
	/// Restarts itself from the scale tween's OnComplete, so it loops every 1.5 seconds. Color1 is
	/// set at once, then Color2 to Color5 start at 0.4, 0.6, 0.8 and 1.0 seconds.
	/// </summary>
	void EmitParticle(){
		// Killing the tweens first stops the previous cycle from overlapping the new one.
		ResetTweener ();
		
		color1Tweener = ParticleImage.DOColor (Color1, 0f);
		color2Tweener = ParticleImage.DOColor (Color2, 0.4f).SetDelay (0.4f);
		color3Tweener = ParticleImage.DOColor (Color3, 0.4f).SetDelay (0.6f);
		color4Tweener = ParticleImage.DOColor (Color4, 0.4f).SetDelay (0.8f);
		color5Tweener = ParticleImage.DOColor (Color5, 0.4f).SetDelay (1f);
		scaleTweener = ParticleTransform.DOScale (new Vector3 (1.35f, 1.5f, 1f), 1.5f).SetEase (Ease.OutQuint).OnComplete (EmitParticle);
	}

	void ResetTweener(){
		if (color1Tweener != null) {
			color1Tweener.Kill ();
		}
		if (color2Tweener != null) {
			color2Tweener.Kill ();
		}
		if (color3Tweener != null) {
			color3Tweener.Kill ();
		}
		if (color4Tweener != null) {
			color4Tweener.Kill ();
		}
		if (color5Tweener != null) {
			color5Tweener.Kill ();
		}
		if (scaleTweener != null) {
			scaleTweener.Kill ();
		}

		// Each cycle grows from this scale to (1.35, 1.5, 1).
		ParticleTransform.localScale = new Vector3 (1f, 0.74f, 1f);
	}
		
	/// <summary>
	/// On buy full version button tap .
	/// </summary>
	public void OnBuyFullVersionTap(){
		// The purchase request is made inside the callback given to the parental gate, not
		// directly on tap.
		UIController.instance.parentalGate.Show ("Full Version", () => {
			GameManager.instance.storeKit.BuyProductID (GameManager.instance.appDefinition.inAppId);
		});
	}

	/// <summary>
	/// Shows the buy full version screen.
	/// </summary>
	public void ShowBuyFullVersionScreen(){
		buyButtonText.text = GameManager.instance.storeKit.GetProductPrice (GameManager.instance.appDefinition.inAppId);

		GameUIManager.instance.lockFullVersion.lockTransform.gameObject.SetActive (false);
		GameUIManager.instance.lockFullVersion.circleTransform.gameObject.SetActive (false);

		GameUIManager.instance.locationSelector.Hide ();
		GameUIManager.instance.ambientLightSelector.Hide ();

		GameUIManager.instance.HideBackLocationButton ();

		// Placing the panel 2000 above the screen lets it slide down into view.
		fullVersionScreenGroup.anchoredPosition = new Vector2 (0f, 2000f);
		fullVersionScreenGroup.transform.DOLocalMoveY (0f, 0.5f).SetEase (Ease.InOutQuad);
	}

	public void HideBuyFullVersionScreen(){
		GameUIManager.instance.lockFullVersion.lockTransform.gameObject.SetActive (true);
		GameUIManager.instance.lockFullVersion.circleTransform.gameObject.SetActive (true);

		GameUIManager.instance.locationSelector.Show ();
		GameUIManager.instance.ambientLightSelector.Show ();

		// The selectors reappear at once, but the back button and the panel's deactivation wait
		// until the slide up finishes.
		fullVersionScreenGroup.transform.DOLocalMoveY (2000f, 0.5f).SetEase (Ease.InOutQuad).OnComplete (() => {
			// Only locations that define a back button get it shown again.
			if (SceneLocationController.instance.actualLocation.backLocationButton != null) {
				GameUIManager.instance.ShowBackLocationButton ();
			}
			GameUIManager.instance.lockFullVersion.lockTransform.gameObject.SetActive (true);
			GameUIManager.instance.lockFullVersion.circleTransform.gameObject.SetActive (true);

			fullVersionScreenGroup.gameObject.SetActive (false);
		});
	}

	/// <summary>
	/// Strip 2 moves 1.6 units per frame against strip 1's 1. Each strip jumps back to x 0 once it
	/// reaches -2672.4 or beyond, keeping its own y of 156 or -156.
	/// </summary>
	void Update(){
		//Screenshot1
		screenshotsGroup1.transform.Translate (Vector3.left);
		//Screenshot2
		screenshotsGroup2.transform.Translate (Vector3.left * 1.6f);

		//Check if Screenshot has to reset
		if (screenshotsGroup1.anchoredPosition.x <= -2672.4f) {
			screenshotsGroup1.anchoredPosition = new Vector2 (0, 156f);
		}
		if (screenshotsGroup2.anchoredPosition.x <= -2672.4f) {
			screenshotsGroup2.anchoredPosition = new Vector2 (0, -156f);
		}
	}
}
