/*
 * Holds one achievement's reward and display data, set in the Inspector. Its progress is loaded
 * from saved preferences by title at Start.
 */
using UnityEngine;

public class AchievementInfo : MonoBehaviour
{
    public Sprite _image;
    public string _title;
    public string _description;
    public int _money;

    [HideInInspector]
    public float _progress;
    [HideInInspector]
    public bool _isClaimed;

    void Start()
    {
        _progress = PlayerPrefsHelper.GetAchievementProgress(_title);
    }
}
