/*
 * Routes play, restart and next-mission clicks to the scene's GameManager, which is found again on
 * each click.
 */
using UnityEngine;

public class PlayMissionButton : MonoBehaviour
{
    public void PlayMission()
    {
        FindObjectOfType<GameManager>().PlayMission();
    }

    public void RestartMission()
    {
        FindObjectOfType<GameManager>().RestartMission();
    }

    public void NextMission()
    {
        FindObjectOfType<GameManager>().NextMission();
    }
}
