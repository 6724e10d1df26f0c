/*
 * Shows the video popup at most once per app run; the flag is static, so it lasts across scene
 * loads.
 */
using UnityEngine;

public class VideoPopup : MonoBehaviour
{
    public GameObject _videoPopup;
    static bool _once = false;

    void Start()
    {
        if(!_once)
        {
            _videoPopup.SetActive(true);
            _once = true;
        }
    }
}
