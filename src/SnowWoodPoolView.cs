/*
 * Shows one wood piece per interactable in the pool, up to the number of views, and refreshes
 * whenever the pool gains or loses an item; a newly shown piece drops in from one unit above.
 */
using DG.Tweening;
using UnityEngine;

public class SnowWoodPoolView : MonoBehaviour , IPoolReaction
{
	public GameObject[] woodViews;

	private InteractablesPool pool;
	readonly Vector3[] woodPositions = new Vector3[]
	{
		new Vector3(-0.21f, -0.3f, 0f), new Vector3(0.21f, -0.3f, 0f), new Vector3(0,0,0f)
	};

	void IPoolReaction.OnInteractableAddedToPool(Interactable interactable)
	{
		UpdateView ();
	}
	void IPoolReaction.OnInteractableRemovedFromPool(Interactable interactable)
	{
		UpdateView ();
	}

	void UpdateView()
	{
		for (int i = 0; i < woodViews.Length; i++) 
		{
			bool oldState = woodViews [i].activeInHierarchy;
			// For example, two pooled items show views 0 and 1 and hide view 2.
			bool newState = pool.GetPoolChildCount () > i;
			woodViews [i].SetActive (newState);

			if (newState && !oldState)
			{
				woodViews [i].transform.localPosition = woodPositions [i] + Vector3.up;
				woodViews [i].transform.DOLocalMoveY(woodPositions [i].y, 0.3f).SetEase(Ease.OutBounce);
			}
		}
	}

	void Awake()
	{
		pool = GetComponent<InteractablesPool> ();
	}
}
