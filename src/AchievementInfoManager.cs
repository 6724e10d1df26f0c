/*
 * Holds the inspector-set achievement infos, which other code reads by index.
 */
using UnityEngine;

public class AchievementInfoManager : MonoBehaviour
{
    [SerializeField]
    private AchievementInfo[] _infos;

    public AchievementInfo[] Infos
    {
        get
        {
            return _infos;
        }
    }
}
