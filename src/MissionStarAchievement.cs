/*
 * At mission end, sets progress to the share of the current mission's three stars that are
 * unlocked, keeping the best mission seen so far.
 */
using UnityEngine;

public class MissionStarAchievement : Achievement
{
    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        var gameMan = FindObjectOfType<GameManager>();
        var gameProgress = gameMan.GetComponent<GameProgress>();

        int id = gameMan.CurrentMission;

        bool star0 = gameProgress.IsStarUnlocked(id, 0);
        bool star1 = gameProgress.IsStarUnlocked(id, 1);
        bool star2 = gameProgress.IsStarUnlocked(id, 2);

        float progress = 0f;

        // Each star adds 0.3334, so two stars give 0.6668 and three give 1.0002, which reaches the
        // completion mark.
        progress += star0 ? 0.3334f : 0f;
        progress += star1 ? 0.3334f : 0f;
        progress += star2 ? 0.3334f : 0f;

        // Only a higher value is saved, so a weaker mission never lowers progress.
        if (progress > _info._progress)
        {
            _info._progress = progress;
            SaveProgress();
        }
    }
}
