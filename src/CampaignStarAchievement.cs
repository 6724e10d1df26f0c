using UnityEngine;

public class CampaignStarAchievement : Achievement
{
    /// <summary>
    /// Progress is the best single region's share of its 24 stars (8 missions x 3), not a campaign
    /// total; 18 stars gives 0.75.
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

        float progress = 0f;

        // for each region
        for (int r = 0; r < 4; r++)
        {
            int starsCount = 0;
            // for each mission
            for (int i = 0; i < 8; i++)
            {
                // Missions are read region by region, eight each, after free flight at index 0:
                // region 2, mission 3 is index 20.
                int index = r * 8 + i + 1;
                int id = missionInfoMan._missionInfos[index]._id;
                // for each star
                for( int star = 0; star < 3; star++)
                {
                    if (gameProgress.IsStarUnlocked(id, star))
                    {
                        starsCount++;
                    }
                }
            }

            // get progress in one region
            float tmp = Mathf.InverseLerp(0f, 24f, starsCount);

            // get max
            progress = Mathf.Max(progress, tmp);
        }

        // this isn't cumulative, so don't add to current progress
        _info._progress = progress;

        SaveProgress();
    }
}
