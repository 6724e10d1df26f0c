// Stand-ins for the ad services: vg_interstitial (an interstitial ad, never loading here) and
// VideoAdHandler (rewarded video). No ad is shown; each request counts as watched at once.
using System;
using UnityEngine;

public class vg_interstitial : MonoBehaviour
{
    public void StopLoading() => Debug.Log("Interstitial loading stopped");
}

public class VideoAdHandler : MonoBehaviour
{
    public int Requested { get; private set; }

    public void ShowAdvertisement(Action onFinished)
    {
        Requested++;
        Debug.Log("Video ad: none shown, reported as watched");
        onFinished();
    }
}
