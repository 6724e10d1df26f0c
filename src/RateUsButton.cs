/*
 * Opens the app's store page using its bundle identifier, records that the game was rated, and
 * logs an analytics event.
 */
using UnityEngine;

public class RateUsButton : MonoBehaviour
{
    const string _url = "market://details?id=";

    public void RateGame()
    {
        Application.OpenURL(_url + Application.bundleIdentifier);
        FindObjectOfType<GameProgress>().SaveGameRating();

        AnalyticEvents.ClickedOnRateGame();
    }
}
