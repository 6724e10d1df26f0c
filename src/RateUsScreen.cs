/*
 * At start, unless the game is rated, shows the rate screen. Three or more victories show it and
 * reset the victory count to 0; otherwise an even launch count shows it. For example, 1 victory
 * with 4 launches shows it, and 1 victory with 5 does not.
 */
using UnityEngine;

public class RateUsScreen : MonoBehaviour
{
    const int _showScreenEveryXVictories = 3;

    public GameObject _rateUsScreen;

    void Start()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameProgress gameProgress = gameManager.GetComponent<GameProgress>();

        if(gameProgress.IsGameRated())
        {
            return;
        }

        if(gameManager.Victories >= _showScreenEveryXVictories)
        {
            gameManager.Victories = 0;
            _rateUsScreen.SetActive(true);
            return;
        }
        else
        {
            int executionCount = PlayerPrefsHelper.GetExecutionCount();
            if (executionCount % 2 == 0)
            {
                _rateUsScreen.SetActive(true);
            }
        }
    }
}
