/*
 * On start, gives each achievement the info at the same index. When a mission ends, asks each
 * achievement to update its progress.
 */
using UnityEngine;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class AchievementManager : MonoBehaviour
{
    [SerializeField]
    private Achievement[] _achievements;

    void Start()
    {
        var infoMan = FindObjectOfType<GameManager>().GetComponent<AchievementInfoManager>();

        for (int i = 0; i < _achievements.Length; i++)
        {
            // Infos needs at least as many entries as _achievements, in matching order.
            _achievements[i].Info = infoMan.Infos[i];
        }
    }

    public void OnMissionEnd()
    {
        for (int i = 0; i < _achievements.Length; i++)
        {
            _achievements[i].UpdateProgress();
        }
    }
}
