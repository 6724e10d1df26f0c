/*
 * Completes at mission end when any listed rescue mission component is active and enabled, and
 * timesLanded is at most 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrasportAceAchievement : Achievement
{
    /// <summary>
    /// Counted by GroundDetection at each landing of the mission.
    /// </summary>
    [HideInInspector]
    public int timesLanded;
    public List<ConditionWaypoints> RescueMissions;

    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        for (int i = 0; i < RescueMissions.Count; i++)
        {
            if (RescueMissions[i].isActiveAndEnabled)
            {
                // Zero, one or two landings pass; a third landing fails the check.
                if (timesLanded <= 2)
                {
                    _info._progress = 1f;
                    SaveProgress();
                }
            }
        }
    }
}
