/*
 * Plays the opening scene in which three characters walk along fixed paths into the hotel. Start
 * places the camera, hides the dock, sets the light, starts walk animations and turns off the
 * characters' colliders and gravity. ShowIntroduction then runs timed DOTween animations for the
 * characters, hotel doors, camera and light, and schedules the taxi and bellboy. Completion of the
 * camera rotation calls EndIntroduction, which restores colliders and gravity, removes the hotel
 * top, shows the dock and asks GameUIManager to close the intro bars; closing them moves the game
 * to Playing.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;
using System;

public class Introduction : MonoBehaviour {

	public Transform cameraTransform;

	[Space(12f)]
	[Header ("Dock")]
    public CharacterSelectionDockSlider dockSlider;

	[Space(12f)]
	[Header ("References")]
	public TaxiController taxiController;

	[Header ("Hotel")]
	[Space(12f)]
	public GameObject hotelTop;
	public Transform hotelDoorL;
	public Transform hotelDoorR;

	[Header ("Characters")]
	[Space(12f)]
	public CharacterProperty father;
	public CharacterProperty mother;
	public CharacterProperty son;
	public CharacterProperty bellboy;

	[Header ("AudioClips")]
	[Space(12f)]
	public AudioClip closeDoorClip;

	[Header ("Ambient Light Reference")]
	[Space(12f)]
    public AmbientLight ambientLight;

	/// <summary>
	/// Waypoints in world space, followed as Catmull-Rom curves; the two adults swap these two
	/// paths at random.
	/// </summary>
	private Vector3[] adult1Path = {
		new Vector3(-0.75f, 0, -4),
		new Vector3(-3, 0, -6),
		new Vector3(-3.5f, 0, -7),
		new Vector3(-3.5f, 0, -8)};

	private Vector3[] adult2Path = {
		new Vector3(0.75f, 0, -4),
		new Vector3(-1.5f, 0, -6),
		new Vector3(-2, 0, -7),
		new Vector3(-2, 0, -8)};

	private Vector3[] kidPath = {
		new Vector3(0, 0, -5),
		new Vector3(-2.3f, 0, -7),
		new Vector3(-2.75f, 0, -8),
		new Vector3(-2.75f, 0, -9)};

    /// <summary>
    /// Light value tweened from 1 to 0 during the intro and pushed to ambientLight on each update.
    /// </summary>
    private float introLightKnobPosition = 1;
	
    public void ShowIntroduction() {
        GameUIManager.instance.ShowGameIntroBars();

        father.GetComponent<CharacterShadowController>().SetShadow(true);
        mother.GetComponent<CharacterShadowController>().SetShadow(true);
        son.GetComponent<CharacterShadowController>().SetShadow(true);

        // With int bounds the upper bound is excluded, so the result is 0 or 1 and each side
        // arrangement comes up about half the time.
        if (UnityEngine.Random.Range(0,2) == 0) {
            father.transform.position = new Vector3(-0.5f, 0, -1);
            mother.transform.position = new Vector3(1.5f, 0, -1);

            // The last SetDelay in each chain is the one in effect. The adult on adult1Path leaves
            // after 0.5 s and the one on adult2Path after 1 s; each walks for 5 s, then switches
            // to Idle. SetLookAt turns the walker toward a point 1% further along the path.
            father.transform.DOPath(adult1Path, 5f, PathType.CatmullRom, PathMode.Full3D, 1, Color.green).SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).SetDelay(1).OnComplete(() => {
                father.stateController.SetState(CharacterState.Idle);
            }).SetDelay(0.5f);
				
		    mother.transform.DOPath(adult2Path, 5f, PathType.CatmullRom, PathMode.Full3D, 1, Color.green).SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).SetDelay(1).OnComplete(() => {
				mother.stateController.SetState(CharacterState.Idle);
			}).SetDelay(1f);

		} else {
            mother.transform.position = new Vector3(-0.5f, 0, -1);
            father.transform.position = new Vector3(1.5f, 0, -1);

            father.transform.DOPath(adult2Path, 5f, PathType.CatmullRom, PathMode.Full3D, 1, Color.green).SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).SetDelay(1).OnComplete(() => {
				father.stateController.SetState(CharacterState.Idle);
			}).SetDelay(1f);

			mother.transform.DOPath(adult1Path, 5f, PathType.CatmullRom, PathMode.Full3D, 1, Color.green).SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).SetDelay(1).OnComplete(() => {
				mother.stateController.SetState(CharacterState.Idle);
			}).SetDelay(0.5f);
		}

		// The son starts after 1 s and walks for 4 s, so he arrives at 5 s, before either adult.
		son.transform.DOPath(kidPath, 4f, PathType.CatmullRom, PathMode.Full3D, 1, Color.green).SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).SetDelay(1).OnComplete(() => {
			son.stateController.SetState(CharacterState.Idle);
		});

		// The doors slide open to ±4.6 at 1 s and close to ±2.35 at 4 s, each move taking 0.5 s.
		// The close sound starts with the left door's closing tween.
		hotelDoorL.DOLocalMoveX(-4.6f, 0.5f).SetDelay(1).SetEase(Ease.InOutQuad);
		hotelDoorR.DOLocalMoveX(4.6f, 0.5f).SetDelay(1).SetEase(Ease.InOutQuad);

		hotelDoorL.DOLocalMoveX(-2.35f, 0.5f).SetDelay(4).SetEase(Ease.InOutQuad).OnStart(PlayDoorSound);
		hotelDoorR.DOLocalMoveX(2.35f, 0.5f).SetDelay(4).SetEase(Ease.InOutQuad);


        cameraTransform.DOLocalMove(new Vector3(0, 5, -21), 6).SetEase(Ease.InOutQuad);
		// Both camera tweens last 6 s, and the rotation's completion ends the intro. The adult on
		// adult2Path also arrives at 6 s.
		cameraTransform.DOLocalRotate(new Vector3(22, 0, 0), 6).SetEase(Ease.InOutQuad).OnComplete(EndIntroduction);

		SceneLocationController.instance.OnLocationChangeTransitionEnded();

        // Drives introLightKnobPosition from 1 to 0 over 6 s, in step with the camera;
        // UpdateIntroLight applies each new value.
        DOTween.To(()=> introLightKnobPosition,
            x => introLightKnobPosition = x,
            0, 6).OnUpdate(UpdateIntroLight).SetEase(Ease.InOutQuint);

		DOVirtual.DelayedCall(1, taxiController.CallTaxi);
		// The bellboy's thanks fire at 4 s, together with the doors closing.
		DOVirtual.DelayedCall(4, BellboyThankYou);
    }

    private void UpdateIntroLight() {
        ambientLight.UpdateLight(introLightKnobPosition);
    }

    private void PlayDoorSound() {
		GameManager.instance.soundKit.PlayClip(closeDoorClip);
	}

    private void BellboyThankYou() {
        bellboy.view.GetComponent<Animator>().SetTrigger("ThankYou");
    }

    /// <summary>
    /// Runs once the camera has settled and undoes what Start turned off; the bars it closes switch
    /// the state to Playing 0.5 s later.
    /// </summary>
    private void EndIntroduction() {
		GameUIManager.instance.HideGameIntroBars();

        dockSlider.ShowDockAfterIntroduction();

		Destroy(hotelTop);

        father.interactable.surfaceCollider.enabled = true;
        mother.interactable.surfaceCollider.enabled = true;
		son.interactable.surfaceCollider.enabled = true;

		father.interactable.interactableRigidbody.useGravity = true;
		mother.interactable.interactableRigidbody.useGravity = true;
		son.interactable.interactableRigidbody.useGravity = true;

		SceneSound.instance.musicSource.DOFade(0.7f, 0.5f);
	}

	private void Start ()
    {
        // Yaw widens on narrower screens: aspect 2 gives 47°, 16:9 (about 1.78) gives about 49.7°,
        // and 4:3 gives 55°.
        float cameraYAngle = 47 + (2 - Camera.main.aspect) * 12;
        cameraTransform.position = new Vector3(-31.6f, 1.3f, -16);
        cameraTransform.rotation = Quaternion.Euler(new Vector3(-7, cameraYAngle, 0));

        dockSlider.HideDockForIntroduction();

        // Applies the starting light value of 1 before the intro begins.
        ambientLight.UpdateLight(introLightKnobPosition);

		father.view.GetComponent<Animator>().SetTrigger("Walk");
		mother.view.GetComponent<Animator>().SetTrigger("Walk");
		son.view.GetComponent<Animator>().SetTrigger("Walk");

		// Colliders and gravity stay off while the tweens move the characters; EndIntroduction
		// turns them back on.
		father.interactable.surfaceCollider.enabled = false;
		mother.interactable.surfaceCollider.enabled = false;
		son.interactable.surfaceCollider.enabled = false;

		father.interactable.interactableRigidbody.useGravity = false;
		mother.interactable.interactableRigidbody.useGravity = false;
		son.interactable.interactableRigidbody.useGravity = false;

	}
}
