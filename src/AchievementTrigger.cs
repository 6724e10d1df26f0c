/*
 * Shortly after waking, scans the AchievementMenuItems under this object and sets each claim
 * button and bar from a stored state keyed by "Achievement" plus the item's shown title. State 1
 * makes the item claimable with a full bar. State 0 labels it Claim but locks it. State 2 shows it
 * as claimed with a full bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementTrigger : MonoBehaviour
{
    public AchievementMenuItem[] AchievementMenuItem;

    void Awake()
    {
        // Invoke by name delays the scan by 0.01 s, so it runs after the OnEnable calls of child
        // items already active at load, which fill the titles the keys are built from.
        Invoke("StartAchievementTrigger", 0.01f);
    }

    void StartAchievementTrigger()
    {
        // Without the includeInactive argument, GetComponentsInChildren returns only components on
        // active objects, so hidden items are not set here.
        AchievementMenuItem = GetComponentsInChildren<AchievementMenuItem>();

        Debug.Log("Test: " + AchievementMenuItem.Length);
        for (int i = 0; i < AchievementMenuItem.Length; i++)
        {
            Debug.Log("Achievementtext: " + AchievementMenuItem[i]._title.text);
            
        

            // State 1 means earned but not yet claimed.
            if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem[i]._title.text) == 1)
            {
                AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claim";
                AchievementMenuItem[i]._claimButton.interactable = true;

                AchievementMenuItem[i]._progress.value = 1f;

            }

            // A missing key also reads as 0, so achievements never stored show as not earned; the
            // bar keeps the progress that the item shows.
            if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem[i]._title.text) == 0)
            {
                Debug.Log("Achievementtext FALSE : " + AchievementMenuItem[i]._title.text);

                AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claim";
                AchievementMenuItem[i]._claimButton.interactable = false;

            }

            // A key holds a single value, so at most one of the three separate checks matches for
            // each item.
            if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem[i]._title.text) == 2)
            {
                AchievementMenuItem[i]._claimButton.interactable = false;

                AchievementMenuItem[i]._progress.value = 1f;

                AchievementMenuItem[i]._claimButton.GetComponentInChildren<Text>().text = "Claimed";
            }
        }
    }
}
