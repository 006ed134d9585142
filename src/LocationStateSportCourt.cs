/*
 * Switches a sport court between three layouts, 0 basketball, 1 volleyball and 2 football, by
 * tweening their pieces. A request is ignored if it matches the current state or an animation is
 * running. Otherwise the old layout's hide tweens start, the new state is recorded, and the show
 * tweens start one second later. isAnimating clears two seconds after that. Servo clips fire from
 * tween OnStart callbacks, but only once GameManager has reported the Playing state.
 */
using UnityEngine;
using DG.Tweening;

public class LocationStateSportCourt : MonoBehaviour, ILocationState {

	[Header("Starting State")]
	public int startingState;

	[Header("Basketball")]
	public Transform basketballCourtLeft;
	public Transform basketballBasketLeft;
	public Transform basketballCourtRight;
	public Transform basketballBasketRight;

	[Header("Volleyball")]
	public Transform volleyballCourt;
	public Transform volleyballNet;
	public Transform volleyballPostLeft;
	public Transform volleyballPostRight;
	public Transform volleyballBaseLeft;
	public Transform volleyballBaseRight;

	[Header("Football")]
	public Transform footballFirstHalf;
	public Transform footballSecondHalf;

	[Header("AudioClips")]
	public AudioClip servoClip1;
	public AudioClip servoClip2;
	public AudioClip servoClip3;


	private bool isAnimating;
	private int actualState;
	private bool isGameStarted;


void ILocationState.OnLocationEnter(){
	}
	
	void ILocationState.OnLocationStateChange(int newState){
		
		// The same-state check comes first, so re-selecting the current layout never locks input.
		if(newState == actualState)
			return;
		
		if(isAnimating)
			return;
		
		// Set before hiding so any request in the roughly 3 s until EndAnimation is dropped.
		isAnimating = true;
		
		HideOldState();
		
		actualState = newState;
		
		// Hide tweens run up to 1.5 s (0.5 s delay plus 1 s), so the show tweens begin while the
		// last hide tweens finish.
		DOVirtual.DelayedCall(1f, () => {
			
			ShowNewState();
		});
	}

	void PlayServoClip1(){
	
		if( servoClip1 != null && isGameStarted )
			GameManager.instance.soundKit.PlayClip(servoClip1);
	}

	void PlayServoClip2(){
	
		if( servoClip2 != null && isGameStarted )
			GameManager.instance.soundKit.PlayClip(servoClip2);
	}

	void PlayServoClip3(){
	
		if( servoClip3 != null && isGameStarted )
			GameManager.instance.soundKit.PlayClip(servoClip3);
	}

	private void HideOldState(){
		
		switch (actualState) {
		// Basketball uses relative blendable rotations, each undone by an opposite rotation in
		// ShowNewState. The baskets spin 180° on y at once, then fold on z after 0.5 s.
		case 0:
		//Basket Ball - Hide
		
		basketballCourtLeft.DOBlendableLocalRotateBy(new Vector3(0, 0, 90), 1f).SetDelay(0.5f);
		basketballCourtRight.DOBlendableLocalRotateBy(new Vector3(0, 0, -90), 1f).SetDelay(0.5f);
		
		basketballBasketLeft.DOBlendableLocalRotateBy(new Vector3(0, 0, -90), 1f).SetDelay(0.5f);
		basketballBasketLeft.DOBlendableLocalRotateBy(new Vector3(0, 180, 0), 0.5f).OnStart(PlayServoClip3);

		basketballBasketRight.DOBlendableLocalRotateBy(new Vector3(0, 0, 90), 1f).SetDelay(0.5f);
		basketballBasketRight.DOBlendableLocalRotateBy(new Vector3(0, -180, 0), 0.5f);

			break;
		
		// Volleyball tweens to absolute positions, so these values must match the resting values
		// used in ShowNewState. The net is flattened on z before it drops.
		case 1:
		//Volleyball - Hide
		//Volleyball does not have a rotation sequence, so we call its transform with Vector3 and simple animations.
		
		volleyballNet.DOScale(new Vector3(1, 1, 0.01f), 0.5f);
		volleyballNet.DOLocalMoveY(-0.89f, 0.5f).SetDelay(0.5f);

		volleyballBaseLeft.DOLocalMoveZ(0.3f, 0.5f).OnStart(PlayServoClip3);
		volleyballBaseRight.DOLocalMoveZ(-0.3f, 0.5f);
		
		volleyballPostLeft.DOLocalMoveY(-1.6f, 0.5f).SetDelay(0.5f);
		volleyballPostRight.DOLocalMoveY(-1.6f, 0.5f).SetDelay(0.5f);
		
		volleyballCourt.DOLocalMoveY(-0.2f, 0.5f).SetDelay(0.5f);
		volleyballCourt.DOLocalMoveZ(6.9f, 0.5f).SetDelay(1f);

			break;
		
		// Football halves fold with relative x rotations: +90 and -175 here, and -90 and +175 when
		// shown.
		case 2:
			//Football - Hide

			footballFirstHalf.DOBlendableLocalRotateBy(new Vector3(90, 0, 0), 0.5f).SetDelay(0.5f);
			footballSecondHalf.DOBlendableLocalRotateBy(new Vector3(-175, 0, 0), 0.5f).OnStart(PlayServoClip2);

			break;
		}
	}
	
	private void ShowNewState(){
		
		switch (actualState) {
		case 0:
		//Basket Ball - Show

		basketballCourtLeft.DOBlendableLocalRotateBy(new Vector3(0, 0, -90), 1f).OnStart(PlayServoClip2);
		basketballCourtRight.DOBlendableLocalRotateBy(new Vector3(0, 0, 90), 1f);

		basketballBasketLeft.DOBlendableLocalRotateBy(new Vector3(0, 0, 90), 1f);
		basketballBasketLeft.DOBlendableLocalRotateBy(new Vector3(0, -180, 0), 0.5f).SetDelay(1f);
		
		basketballBasketRight.DOBlendableLocalRotateBy(new Vector3(0, 0, -90), 1f);
		basketballBasketRight.DOBlendableLocalRotateBy(new Vector3(0, 180, 0), 0.5f).SetDelay(1f);

			break;
		
		case 1:
		//Volleyball - Show
		//Volleyball does not have a rotation sequence, so we call its transform with Vector3 and simple animations.
		
		volleyballCourt.DOLocalMoveZ(0, 0.5f).OnStart(PlayServoClip1);
		volleyballCourt.DOLocalMoveY(0, 0.1f).SetDelay(0.5f);
		
		volleyballPostLeft.DOLocalMoveY(0, 0.5f).SetDelay(0.5f);
		volleyballPostRight.DOLocalMoveY(0, 0.5f).SetDelay(0.5f);
		
		volleyballBaseLeft.DOLocalMoveZ(3.15f, 0.5f).SetDelay(1f);
		volleyballBaseRight.DOLocalMoveZ(-3.15f, 0.5f).SetDelay(1f);

		volleyballNet.DOLocalMoveY(0.72f, 0.5f).SetDelay(0.5f);
		volleyballNet.DOScale(new Vector3(1, 1, 1), 0.5f).SetDelay(1f);

		
			break;
		
		case 2:
			//Football - Show

			footballFirstHalf.DOBlendableLocalRotateBy(new Vector3(-90, 0, 0), 0.5f).OnStart(PlayServoClip1);
			footballSecondHalf.DOBlendableLocalRotateBy(new Vector3(175, 0, 0), 0.5f).SetDelay(0.5f);

			break;
		}

		// Releases the lock about 3 s after a change request. At Start this also runs, though no
		// lock was set.
		DOVirtual.DelayedCall(2f, () => {
			EndAnimation();
		});
	}

	void OnGameStateChanged(){

		GameState state = GameManager.instance.gameState;
		if( state == GameState.Playing ){

			isGameStarted = true;

			// Unsubscribes after the first Playing state, so isGameStarted stays true from then
			// on.
			GameManager.instance.gameStateChanged -= OnGameStateChanged;
		}
	}

	private void EndAnimation(){
		
		isAnimating = false;
	}

	/// <summary>
	/// Checks the current state directly, so a court enabled after play began gets isGameStarted
	/// without waiting for an event. Removing a handler that was never added is a no-op.
	/// </summary>
	void OnEnable(){

		OnGameStateChanged();
		OnGameStateChanged();
	}
	
	// Use this for initialization
	void Start () {
		
		GameManager.instance.gameStateChanged += OnGameStateChanged;
		// Set start state
		actualState = startingState;
		// Shows the starting layout without hiding anything. Its servo clips stay silent if the
		// game is not yet Playing.
		ShowNewState ();
	}
	
}
