using UnityEngine;

public class HelicopterStarAchievement : Achievement
{
    /// <summary>
    /// Share of all 120 stars (40 missions x 3); 60 stars gives 0.5. Needs at least 41 mission
    /// infos, free flight first.
    /// </summary>
    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        var gameMan = FindObjectOfType<GameManager>();
        var missionInfoMan = gameMan.GetComponent<MissionInfoManager>();
        var gameProgress = gameMan.GetComponent<GameProgress>();
        int starsCount = 0;

        // for each mission
        for (int i = 0; i < 40; i++)
        {
            int id = missionInfoMan._missionInfos[i + 1]._id;

            // for each star
            for (int star = 0; star < 3; star++)
            {
                if (gameProgress.IsStarUnlocked(id, star))
                {
                    starsCount++;
                }
            }
        }

        float progress = Mathf.InverseLerp(0f, 120f, starsCount);

        // this isn't cumulative, so don't add to current progress
        _info._progress = progress;

        SaveProgress();
    }
}
