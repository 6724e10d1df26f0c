/*
 * Holds the mission list and finds an entry's index by id with a linear scan. An unknown id logs
 * an error and returns 0, the first entry.
 */
using UnityEngine;

public class MissionInfoManager : MonoBehaviour
{
    public MissionInfo[] _missionInfos;

    public int GetMissionInfoIndex(int id)
    {
        for (int i = 0; i < _missionInfos.Length; ++i)
        {
            if(_missionInfos[i]._id == id)
            {
                return i;
            }
        }

        Debug.LogError("MissionInfo not found.");
        return 0;
    }
}
