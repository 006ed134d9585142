using System;
using System.Collections;
using UnityEngine;
using ZenraNia;

/// <summary>
/// Holds the game state and the service kits. The game starts in AppStart, while the scene sets itself
/// up, and moves to GameTitle after appStartDuration; every state change raises gameStateChanged, whose
/// handlers read gameState.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public SoundKit soundKit;
    public AppDefinition appDefinition = new AppDefinition();
    public float appStartDuration = 0.5f;

    public StoreKit storeKit { get; private set; }
    public AnalyticsKit analyticsKit { get; private set; }

    public GameState gameState { get; private set; }
    public event Action gameStateChanged;

    public void SetGameState(GameState newState)
    {
        gameState = newState;
        if (gameStateChanged != null)
        {
            gameStateChanged();
        }
    }

    void Awake()
    {
        storeKit = new StoreKit(appDefinition);
        analyticsKit = new AnalyticsKit();
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(appStartDuration);
        SetGameState(GameState.GameTitle);
    }
}
