/*
 * Each tap flips an active flag and plays the matching clip through the sound kit with the set
 * volume and looping. Clips play only after the game state reaches Playing; the state is checked
 * on enable and on each state-change event subscribed in Start. Looping clips restart on enable
 * and stop on disable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FeedbackActionToggleAudioClip : MonoBehaviour, IFeedbackAction 
{
	public AudioClip activeClip;
	public AudioClip inactiveClip;

	public bool activeOnStart;
	public bool playInLoop;
	public float volume;

	AudioSource source;
	bool isActive;
	bool isGameStarted;

	void IFeedbackAction.PlayFeedbackAction(PointerEventData eventData)
	{
		isActive = !isActive;

		PlayAudioClip ();
	}

	void PlayAudioClip()
	{
		// Turning off looping on the previous clip lets it finish its current pass instead of
		// repeating under the new one.
		if(source != null)
			source.loop = false;
		
		if (isActive) 
		{
			// Play Activate Clip
			if (activeClip != null && isGameStarted) 
			{
				source = GameManager.instance.soundKit.PlayClip (activeClip, ZenraNia.SoundKitChannel.SFX_CHANNEL);
				source.volume = volume;
				source.loop = playInLoop;
			}
		} 
		else 
		{
			// Play Inactivate Clip
			if (inactiveClip != null && isGameStarted) 
			{
				source = GameManager.instance.soundKit.PlayClip (inactiveClip, ZenraNia.SoundKitChannel.SFX_CHANNEL);
				source.volume = volume;
				source.loop = playInLoop;
			}
		}
	}

	void OnEnable()
	{
		// Make sure the game is not on SceneLoading State
		OnGameStateChanged ();

		if (playInLoop)
			PlayAudioClip ();
	}

	void OnDisable()
	{
		if (playInLoop && source != null) 
		{
			source.Stop ();
		}
	}

	void OnGameStateChanged()
	{
		switch (GameManager.instance.gameState) 
		{
		case GameState.Playing:
			isGameStarted = true;
			break;
		}
	}

	void Start()
	{
		// Used to check if game is in Loading state
		GameManager.instance.gameStateChanged += OnGameStateChanged;

		isActive = activeOnStart;
	}
}
