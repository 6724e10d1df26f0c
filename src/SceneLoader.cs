/*
 * Loads the scene whose name is set in the Inspector when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string SceneName = string.Empty;

    public void LoadScene()
    {
        SceneManager.LoadScene(SceneName);
    }
}
