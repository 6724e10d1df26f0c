using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelbeVel.LoadingScreen
{
    /// <summary>
    /// Shown while a scene loads, hidden once the scene is there.
    /// </summary>
    public class LoadingScreen : Singleton<LoadingScreen>
    {
        /// <summary>
        /// The panel shown while loading; may be left empty.
        /// </summary>
        public GameObject _screen;

        public void Load(string sceneName)
        {
            StartCoroutine(LoadScene(sceneName));
        }

        IEnumerator LoadScene(string sceneName)
        {
            Show(true);
            SceneManager.LoadScene(sceneName);

            // The scene is there on the next frame.
            yield return null;
            Show(false);
        }

        void Show(bool shown)
        {
            if (_screen != null)
            {
                _screen.SetActive(shown);
            }
        }
    }
}
