/*
 * Animates a back button: each time it is enabled the image fades in from transparent and then
 * eases down to half opacity, every frame the object bobs up and down around its starting height,
 * and a tap notifies GameUIManager and fades the image out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackLocationButtonTap : MonoBehaviour, IPointerClickHandler{

	public Image buttonImage;

	private RectTransform arrowTransform;
	private float         initPosY;
	public  float         amplitudeY = 0.02f;
	public  float         speedY     = 4f;

	#region IPointerClickHandler implementation
	void IPointerClickHandler.OnPointerClick (PointerEventData eventData){

		GameUIManager.instance.OnTapOnBackToButton();

		// Stops any running fade first so the fade-out does not compete with the enable fades.
		buttonImage.DOKill();
		buttonImage.DOFade(0, 0.3f).SetEase(Ease.OutQuint);
	}
	#endregion

	void OnEnable(){

		buttonImage.DOKill();

		Color col = buttonImage.color;
		col.a     = 0;
		buttonImage.color     = col;

		buttonImage.DOFade(1, 0.5f).SetEase(Ease.OutQuad);
		buttonImage.DOFade(0.5f, 2f).SetEase(Ease.InOutQuad).SetDelay(0.5f);
	}

	// Use this for initialization
	void Start () {
	
		arrowTransform = GetComponent<RectTransform>();
		initPosY       = arrowTransform.anchoredPosition.y;
	}
	
	// Update is called once per frame
	void Update () {

		// With the defaults (amplitude 0.02, speed 4), y swings between initPosY-0.02 and
		// initPosY+0.02 once every 2π/4 ≈ 1.57 s.
		float yPos = initPosY + amplitudeY * Mathf.Sin(speedY * Time.time );

		arrowTransform.anchoredPosition = new Vector2(0, yPos);
	}
}
