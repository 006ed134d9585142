/*
 * Drives a three-option state selector pinned to the top-right of the camera view. It rests
 * collapsed as a single icon; a tap expands it, and every expansion restarts a 3 s countdown that
 * collapses it again. Choosing an option forwards the state number to the current location's
 * ILocationState, plays the room-change sound, and marks that option with the arrow under it.
 * Further choices are then blocked for 3 s.
 */
using UnityEngine;
using DG.Tweening;


public class LocationStatesController : MonoBehaviour {
	
	
	public Transform topRightAnchor;
	public Transform selectorGroup;
	[Header("Sprites")]
	[Space(12)]
	public SpriteRenderer selectorIcon;
	public SpriteRenderer selectorIcon_1;
	public SpriteRenderer selectorIcon_2;
	public SpriteRenderer selectorIcon_3;
	
	[Space(12)]
	[Header("Buttons")]
	public GameObject tapDetector;
	public GameObject tapDetector_1;
	public GameObject tapDetector_2;
	public GameObject tapDetector_3;
	
	[Space(12)]
	public Transform arrow;
	public int defaultSelected;
	
	
	
	private Tween             countDownToCollapseTween;
	
	
	private readonly Color    alphaColor       = new Color(1f, 1f, 1f, 0f);
	/// <summary>
	/// The chosen icon gets a dark tint at 0.2 alpha; the others stay plain white.
	/// </summary>
	private readonly Color    selectedColor    = new Color(0f, 0f, 0f, 0.2f);
	private readonly Color    unselectedColor  = new Color(1f, 1f, 1f, 1f);
	
	
	private bool              isCollapsed           = true;
	private const float       timeToCollapse        = 3f;
	
	private bool              allowTap        = true;
	private float delta;
	
	#region PUBLIC API
	
	public void Hide(){
		
		Collapse();
		// Collapses before sliding out to x 0.6; Show waits 0.8 s and expands as its slide starts.
		transform.DOLocalMoveX(0.6f, 0.3f).SetEase(Ease.OutExpo);
	}
	
	public void Show(){
		
		transform.DOLocalMoveX(0f, 0.3f).SetDelay(0.8f).SetEase(Ease.OutQuint).OnStart(Expand);
	}
	
	
	public void OnTap(){
		if(isCollapsed) Expand();
	}
	
	public void OnTapOnState(int stateNum){
		
		if(!allowTap) return;
		
		// The lock is taken even when the location has no state handler, and always clears after
		// timeToCollapse.
		allowTap = false;

		
		DOVirtual.DelayedCall(timeToCollapse, ()=>{
			RestoreTap();
		});
		
		if( SceneLocationController.instance.actualLocation.locationState != null){

			GameManager.instance.soundKit.PlayClip( SceneSound.instance.ChangeRoom );
			SceneLocationController.instance.actualLocation.locationState.OnLocationStateChange(stateNum);
			setSelection( stateNum );
		}
	}
	#endregion
	
	private void RestoreTap()
	{
		allowTap = true;
	}
	
	/// <summary>
	/// Resets all three options, then disables the chosen option's tap detector so it cannot be
	/// picked again. Any stateNum other than 0 or 1, e.g. 2 or 5, selects the third option.
	/// </summary>
	private void setSelection(int stateNum){
		
		
		tapDetector_1.SetActive(true);
		tapDetector_2.SetActive(true);
		tapDetector_3.SetActive(true);
		
		selectorIcon_1.color = unselectedColor;
		selectorIcon_2.color = unselectedColor;
		selectorIcon_3.color = unselectedColor;

		float posX = 0f;

		if(stateNum == 0){
			tapDetector_1.SetActive(false);
			selectorIcon_1.color = selectedColor;
			posX = tapDetector_1.transform.localPosition.x;
		}else if(stateNum == 1){
			tapDetector_2.SetActive(false);
			selectorIcon_2.color = selectedColor;
			posX = tapDetector_2.transform.localPosition.x;
		}else{
			tapDetector_3.SetActive(false);
			selectorIcon_3.color = selectedColor;
			posX = tapDetector_3.transform.localPosition.x;
		}

		arrow.DOLocalMoveX(posX, 0.3f).SetEase(Ease.OutExpo);
	}
	
	/// <summary>
	/// Slides the group back to the 0.645 offset set in Start and fades the single icon in. Its tap
	/// detector returns only when the fade completes.
	/// </summary>
	private void Collapse(){
		
		isCollapsed = true;
		
		selectorGroup
			.DOLocalMoveX(0.645f, 0.4f);
		
		selectorIcon
			.DOFade(1f, 0.3f)
				.SetDelay(0.1f)
				.OnComplete(ActivateTouch);
	}
	
	private void Expand(){
		
		isCollapsed = false;
		
		// With isCollapsed false, this hides the collapsed-icon tap detector while the group is
		// open.
		ActivateTouch();
		
		
		selectorGroup
			.DOLocalMoveX(0f, 0.4f)
			.SetEase(Ease.OutQuint);
		
		selectorIcon
			.DOFade(0f, 0.3f)
				.SetEase(Ease.OutQuint);
		
		
		
		if(countDownToCollapseTween != null)
		{
			// Killing the old countdown makes repeated expansions restart the 3 s timer instead of
			// stacking collapses.
			countDownToCollapseTween.Kill(false);
		}
		
		countDownToCollapseTween = DOTween.Sequence()
			.AppendInterval(timeToCollapse)
			.AppendCallback(Collapse);
	}
	
	private void ActivateTouch(){
		tapDetector.SetActive(isCollapsed);
	}
	
	void Start () {
		
		// Viewport (1,1) is the top-right corner; z 5.5 is the distance in front of the camera.
		topRightAnchor.position = Camera.main.ViewportToWorldPoint( new Vector3(1f, 1f, 5.5f) );
		selectorGroup.localPosition = new Vector3(0.645f, 0f, 0f);
		isCollapsed = true;
		
		setSelection( defaultSelected );
		
		ActivateTouch();
	}
}
