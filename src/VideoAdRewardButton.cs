/*
 * On click, adds up the prizes of the current mission's earned stars and, if there are any, plays
 * a video ad. The ad's callback animates the reward, pays a 20 percent bonus and hides the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoAdRewardButton : MonoBehaviour, IPointerClickHandler
{
    public MissionInfoScreen missionInfoScreen;

    GameManager gameManager;
    Gold gold;
    MissionInfo CurrentMissionInfo;

    public void OnPointerClick(PointerEventData eventData)
    {
        gameManager = FindObjectOfType<GameManager>();
        gold = FindObjectOfType<Gold>();
        CurrentMissionInfo = gameManager.CurrentMissionInfo;

        int totalMoney = 0;

        // Star indices 0 to 2 match prizes 1 to 3 of the mission the GameManager holds as current,
        // which MissionInfoScreen sets when enabled.
        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 0))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective1Prize;
        }

        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 1))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective2Prize;
        }

        if (gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 2))
        {
            totalMoney += gameManager.CurrentMissionInfo._objective3Prize;
        }

        // With no stars earned the button hides itself and no ad is requested.
        if (totalMoney == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        WelbeVel.Singleton<VideoAdHandler>.instance.ShowAdvertisement(() =>
        {
            // For example, a total of 150 gives RoundToInt(30) = 30. The screen counts up to 180,
            // but only the 30 bonus is added to Gold here.
            int bonus = Mathf.RoundToInt(totalMoney * 0.2f);

            missionInfoScreen.AddMoneyEffect(totalMoney + bonus);
            gold.Add(bonus);

            gameObject.SetActive(false);
        });
    }
}
