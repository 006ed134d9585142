/*
 * Every second from start, activates one randomly chosen window and deactivates another random
 * one, which may be the same window.
 */
using UnityEngine;

public class RandomActivate : MonoBehaviour
{
    public GameObject[] Windows;

    private int turnOnIndex;
    private int turnOffIndex;

    private void Start()
    {
        InvokeRepeating("TurnOn", 0f, 1f);
        InvokeRepeating("TurnOff", 0f, 1f);
    }

    private void TurnOn()
    {
        // Integer Random.Range excludes the upper bound, so the index stays below Windows.Length.
        turnOnIndex = Random.Range(0, Windows.Length);
        Windows[turnOnIndex].SetActive(true);
    }

    private void TurnOff()
    {
        turnOffIndex = Random.Range(0, Windows.Length);
        Windows[turnOffIndex].SetActive(false);
    }
}
