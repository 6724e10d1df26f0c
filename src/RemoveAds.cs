/*
 * Makes its own game object active when it wakes.
 */
using UnityEngine;

public class RemoveAds : MonoBehaviour
{   
    private void Awake()
    {
        gameObject.SetActive(true);
    }
}
