using UnityEngine;

/// <summary>
/// Shows either the rate-us popup or the video popup when the scene starts.
/// </summary>
public class PopupActivator : MonoBehaviour
{
    const int _showScreenEveryXVictories = 3;

    public GameObject _rateUsScreen;
    public GameObject _videoPopup;

    /// <summary>
    /// The flag is static, so across scene loads at most one popup is shown per run, beside the rate screen forced by victories.
    /// </summary>
    static bool _poupShown = false;

    void Start()
    {
        ShowRateUsPopup();
        ShowVideoPopup();
    }

    void ShowRateUsPopup()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameProgress gameProgress = gameManager.GetComponent<GameProgress>();

        if (gameProgress.IsGameRated())
        {
            return;
        }

        // Every third victory forces the rate screen, ignoring the flag but setting it, and resets the counter.
        if (gameManager.Victories >= _showScreenEveryXVictories)
        {
            gameManager.Victories = 0;
            _rateUsScreen.SetActive(true);
            _poupShown = true;
            return;
        }
        else
        {
            int executionCount = PlayerPrefsHelper.GetExecutionCount();
            // Even launch counts show the rate popup, while ShowVideoPopup takes the odd ones.
            if (!_poupShown && executionCount % 2 == 0)
            {
                _rateUsScreen.SetActive(true);
                _poupShown = true;
            }
        }
    }

    void ShowVideoPopup()
    {
        int executionCount = PlayerPrefsHelper.GetExecutionCount();
        // Runs after ShowRateUsPopup, so if the rate popup was shown this call does nothing.
        if (!_poupShown && executionCount % 2 == 1)
        {
            _videoPopup.SetActive(true);
            _poupShown = true;
        }
    }
}
