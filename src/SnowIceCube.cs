using UnityEngine;

/// <summary>
/// Class that controls the behaviour of the disposable ice cube on drag over.
/// </summary>
public class SnowIceCube : MonoBehaviour
{
    public Interactable iceContent;
    public Transform iceCube;
    public ParticleSystem waterParticles;

    private bool isMelting = false;
    public bool isContentReleased { get; private set; } = false;

    /// <summary>
    /// If the ice cube is not melting starts with the melting animation and shows some particles.
    /// </summary>
    public void StartMelting()
    {
        if (isMelting)
        {
            return;
        }

        isMelting = true;

        if (waterParticles != null)
        {
            waterParticles.Play();
        }
    }

    #region MonoBehaviour
    void Update()
    {
        if(!isMelting)
        {
            return;
        }

        // THE POT IS SLOWLY DISSAPEARING DURING DRAGGING      
        Vector3 newSize = iceCube.localScale - new Vector3(0.005f, 0.005f, 0.005f);
        iceCube.localScale = newSize;

        // Only X is checked, so the cube is assumed to shrink evenly on all axes.
        if (newSize.x < 0.5f)
        {
            ReleaseContent();
        }
    }
    #endregion

    /// <summary>
    /// Stops the melting and its particles.
    /// </summary>
    public void StopMelting()
    {
        if (waterParticles != null)
        {
            waterParticles.Stop();
        }

        isMelting = false;
    }

    #region Content Release
    /// <summary>
    /// Stops the melting and reactivates the content.
    /// </summary>
    public void ReleaseContent()
    {
        // SHOWING THE PARTICLES AND SOUND OF THE WATER MELTING
        EffectsController.instance.ShowSmokeParticles(Camera.main.WorldToScreenPoint(transform.position));
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.iceCracking);

        // The content is moved under the current location's interactables group so it stays in the
        // scene after the cube is hidden.
        iceContent.transform.SetParent(SceneLocationController.instance.actualLocation.interactablesGroup);
        iceContent.interactableRigidbody.velocity = Vector3.zero;
        iceContent.view.transform.localScale = iceContent.scaleOnDrop;
        iceContent.view.transform.localRotation = Quaternion.Euler(iceContent.rotationOnDrop);

        iceCube.localScale = Vector3.one;
        EffectsController.instance.ShowSmokeParticles(Camera.main.WorldToScreenPoint(transform.position));
        // The content is activated before the force is added, so the push takes effect.
        iceContent.gameObject.SetActive(true);
        iceContent.interactableRigidbody.AddForce(new Vector3(0, 100, -100));
        iceCube.localScale = Vector3.one;

        if (waterParticles != null)
        {
            waterParticles.Stop();
        }

        isMelting = false;
        // The cube deactivates itself, which also stops Update and further melting.
        gameObject.SetActive(false);

        isContentReleased = true;
    }
    #endregion

    #region MonoBehaviour
    void Start()
    {
        // THE CONTENT OF THE POT IS INITIALLY DESACTIVATED
        iceContent.gameObject.SetActive(false);
    }
    #endregion
}
