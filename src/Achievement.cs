/*
 * Base for achievements: each subclass recomputes _info._progress in UpdateProgress and then calls
 * SaveProgress, which stores the value and, once it reaches 1, marks the achievement ready to
 * claim.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public abstract class Achievement : MonoBehaviour
{
    /// <summary>
    /// Must be set through Info before UpdateProgress or SaveProgress runs.
    /// </summary>
    protected AchievementInfo _info;
    public abstract void UpdateProgress();

    public AchievementInfo Info
    {
        set
        {
            _info = value;
        }
    }

    protected void SaveProgress()
    {
        PlayerPrefsHelper.SetAchievementProgress(_info._title, _info._progress);

        // Earned and not claimed yet: the achievements menu offers its Claim (state 1).
        if (_info._progress >= 1f && PlayerPrefs.GetInt("Achievement" + _info._title) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + _info._title, 1);
        }
    }
}
