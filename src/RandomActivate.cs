using UnityEngine;

/// <summary>
/// Once per second turns one random window on and another random one off; the same window may be
/// picked for both.
/// </summary>
public class RandomActivate : MonoBehaviour
{
    public GameObject[] Windows;

    private int randNumber;
    private int randNumber2;

    private void Start()
    {
        // Both repeat at the same rate starting immediately; Windows must be non-empty or indexing
        // throws.
        InvokeRepeating("TurnOn", 0f, 1f);
        InvokeRepeating("TurnOff", 0f, 1f);
    }

    private void TurnOn()
    {
        randNumber = Random.Range(0, Windows.Length);
        Windows[randNumber].SetActive(true);
    }

    private void TurnOff()
    {
        randNumber2 = Random.Range(0, Windows.Length);
        Windows[randNumber2].SetActive(false);
    }
}
