/*
 * Keeps the device screen from sleeping once this starts.
 */
using UnityEngine;

public class NeverSleep : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
