/*
 * Adds each mission's play time as a share of two hours, so two hours in total completes it.
 */
using UnityEngine;

public class PlayerAchievement : Achievement
{

    private const float _timeMax = 2f;
    private float _missionStart;

    void Start()
    {
        _missionStart = Time.time;
    }

    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        // With 30 minutes since Start, this is 1800 s, which is 0.5 hours and adds 0.25.
        float progress = Time.time - _missionStart;
        float hours = progress / 3600f;
        float percent = hours / _timeMax;

        _info._progress += percent;

        SaveProgress();
    }
}
