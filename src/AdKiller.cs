/*
 * On start, tells the scene's interstitial ad component, if there is one, to stop loading.
 */
using UnityEngine;

public class AdKiller : MonoBehaviour
{
    void Start()
    {
        vg_interstitial ad = FindObjectOfType<vg_interstitial>();
        if(ad == null)
        {
            return;
        }

        ad.StopLoading();
    }
}
