/*
 * At start, keeps the screen from sleeping and loads the scene named Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour
{
    const string _sceneName = "Menu";

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SceneManager.LoadScene(_sceneName);
    }
}
