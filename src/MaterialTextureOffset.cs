/*
 * Scrolls the main texture sideways at scrollSpeed per second. Because it writes sharedMaterial,
 * every renderer sharing that material scrolls too.
 */
using UnityEngine;

public class MaterialTextureOffset : MonoBehaviour {
	Renderer rend;
	public float scrollSpeed = 0.2f;

	void Start () {
		rend = GetComponent<Renderer> ();
	}

	void Update () {
		float offset = Time.time * scrollSpeed;
		rend.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
