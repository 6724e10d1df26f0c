/*
 * Completes once GameProgress reports that ads are disabled, and checks this each time the
 * component is enabled.
 */
using UnityEngine;

public class CustomerAchievement : Achievement
{
    public override void UpdateProgress()
    {
        if (_info._progress >= 0.5f)
        {
            return;
        }

        var gameProgress = FindObjectOfType<GameManager>().GetComponent<GameProgress>();

        bool areAdsDisabled = gameProgress.AreAdsDisabled();

        if (!areAdsDisabled)
        {
            return;
        }

        _info._progress = 1f;

        SaveProgress();
    }

    void OnEnable()
    {
        var infoMan = FindObjectOfType<GameManager>().GetComponent<AchievementInfoManager>();

        // Takes its info from slot 11 itself, because OnEnable runs before AchievementManager's
        // Start would assign Info.
        _info = infoMan.Infos[11];

        UpdateProgress();
    }
}
