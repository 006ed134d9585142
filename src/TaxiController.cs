/*
 * Runs a looping taxi. CallTaxi places the car at the left start point and tweens it in over 5 s.
 * OnTaxiArrived opens the trunk and the door and tilts the trunk storage group. Once the door
 * finishes opening, the taxi waits with its trunk collider on. A click while waiting runs
 * RideTaxi, which closes everything, nudges the car, drives it to X 35 over 5 s and then calls
 * CallTaxi, so the cycle repeats. taxiTween holds the current arrive or depart tween so that each
 * step can kill the previous one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using ZenraNia;

public class TaxiController : MonoBehaviour, IPointerClickHandler
{
    public Transform taxiDoor;
    public Transform taxiTrunk;
    public bool isWaiting { get; private set; }

    [Header("Trunk Storage")]
    public Transform storageDestinationGroup;
    public BoxCollider trunkCollider;

    private Tween taxiTween;

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (isWaiting) 
        {
            RideTaxi();
        }
    }

    public void CallTaxi()
    {
        // Ignored while waiting, so a parked taxi is never reset. A call during arrival or
        // departure restarts the arrival from the start position.
        if (!isWaiting)
        {
            if (taxiTween != null)
            {
                taxiTween.Kill();
            }

            // The arrival X scales with screen aspect. For example, 16:9 (about 1.78) gives about
            // 3.9.
            var arrivalX = Camera.main.aspect * 2.2f;

            transform.localPosition = new Vector3(-47.5f, 0, -11.9f);
            taxiDoor.localRotation = Quaternion.identity;
            taxiTrunk.localRotation = Quaternion.identity;
            
            storageDestinationGroup.localPosition = new Vector3(0.9f, 0.22f, 0);
            storageDestinationGroup.localRotation = Quaternion.Euler(new Vector3(-90, 90, 0));

            taxiTween = transform.DOLocalMoveX(arrivalX, 5f).OnComplete(OnTaxiArrived);
        }
    }

    public void RideTaxi()
    {
        // Waiting is cleared first, so further clicks do nothing during departure.
        isWaiting = false;

        trunkCollider.enabled = false;

        taxiDoor.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InBack);
        taxiTrunk.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InBack);

        storageDestinationGroup.DOLocalMove(new Vector3(0.9f, 0.22f, 0), 0.3f);
        storageDestinationGroup.DOLocalRotate(new Vector3(-90, 90, 0), 0.3f);

        if (taxiTween != null)
        {
            taxiTween.Kill();
        }

        PlayCloseDoorSound();
        DOVirtual.DelayedCall(0.1f, PlayCloseTrunkSound);

        // The 0.2 s nudge to X 3 starts after the 0.3 s close. The 5 s drive starts at 0.5 s, and
        // only the drive is kept in taxiTween.
        transform.DOLocalMoveX(3, 0.2f).SetDelay(0.3f);
        taxiTween = transform.DOLocalMoveX(35, 5f).SetDelay(0.5f).OnComplete(CallTaxi).OnStart(PlayTaxiDriveAwaySound);
    }

    private void OnTaxiArrived()
    {
        taxiTrunk.DOLocalRotate(new Vector3(-80, 0, 0), 0.4f).SetEase(Ease.OutBack).OnStart(PlayOpenTrunkSound);
        // Only the door tween's completion ends the opening sequence. With its 0.1 s delay it ends
        // at 0.5 s, after the trunk's 0.4 s.
        taxiDoor.DOLocalRotate(new Vector3(0, -40, 0), 0.4f).SetEase(Ease.OutBack).SetDelay(0.1f).OnStart(PlayOpenDoorSound).OnComplete(OnTaxiFinishedOpening);

        storageDestinationGroup.DOLocalMove(new Vector3(0.5f, 0.04f, 0), 0.4f);
        storageDestinationGroup.DOLocalRotate(new Vector3(-60, 90, 0), 0.4f);
    }

    private void OnTaxiFinishedOpening()
    {
        isWaiting = true;
        trunkCollider.enabled = true;
    }

    private void PlayOpenDoorSound()
    {
        // Sounds are skipped while the object is inactive in the hierarchy. Every sound method
        // uses the same check.
        if (gameObject.activeInHierarchy)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.taxiOpensDoor);
        }
    }

    private void PlayOpenTrunkSound()
    {
        if (gameObject.activeInHierarchy)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.taxiOpensTrunk);
        }
    }

    private void PlayCloseDoorSound()
    {
        if (gameObject.activeInHierarchy)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.taxiClosesDoor);
        }
    }

    private void PlayCloseTrunkSound()
    {
        if (gameObject.activeInHierarchy)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.taxiClosesTrunk);
        }
    }

    private void PlayTaxiDriveAwaySound()
    {
        if (gameObject.activeInHierarchy)
        {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.taxiDrivesAway);
        }
    }
}
