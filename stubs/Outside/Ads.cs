// Stand-ins for the ad services: vg_interstitial (an interstitial ad, never loading here) and
// VideoAdHandler (rewarded video). No ad is shown; the video counts as watched at once.
using System;
using UnityEngine;

public class vg_interstitial : MonoBehaviour
{
    public void StopLoading() => Debug.Log("Interstitial loading stopped");
}

public class VideoAdHandler : MonoBehaviour
{
    public void ShowAdvertisement(Action onFinished)
    {
        Debug.Log("Video ad: none shown, reported as watched");
        onFinished();
    }
}
