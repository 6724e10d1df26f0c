/*
 * On click, plays a video ad. In the callback passed to ShowAdvertisement, it clears the
 * GameManager's restart flag and plays the mission. The manager is looked up on each enable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestartVideoAdButton : MonoBehaviour, IPointerClickHandler
{
    GameManager gameManager;

    void OnEnable()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        WelbeVel.Singleton<VideoAdHandler>.instance.ShowAdvertisement(() =>
        {
            gameManager.DidRestart = false;
            gameManager.PlayMission();
        });
    }
}
