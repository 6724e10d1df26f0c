/*
 * Hides its own object on enable when the game progress says ads are disabled.
 */
using UnityEngine;

public class AdsDisabler : MonoBehaviour
{
    void OnEnable()
    {
        if (FindObjectOfType<GameProgress>().AreAdsDisabled())
        {
            gameObject.SetActive(false);
        }
    }
}
