/*
 * Completes at mission end when any listed waypoint mission component is active and enabled, and
 * the 60-second timer has not run out.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointAceAchievement : Achievement
{
    public List<ConditionWaypoints> WaypointMissions;
    private float timer = 60;

    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        for (int i = 0; i < WaypointMissions.Count; i++)
        {
            if (WaypointMissions[i].isActiveAndEnabled)
            {
                // The timer drops by frame time from 60: after 59.5 seconds it is 0.5 and passes,
                // while after 61 seconds it is -1 and fails.
                if (timer >= 0)
                {
                    _info._progress = 1f;
                    SaveProgress();
                }
            }
        }
    }

    void Update()
    {
        timer -= Time.deltaTime;
    }
}
