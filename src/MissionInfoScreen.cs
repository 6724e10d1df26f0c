/*
 * Shows a mission's details and star state when enabled, and makes that mission current in the
 * GameManager. The mission's id, info and helicopter are stored there for later play and reward
 * calls. It also refreshes the hangar's helicopter when a Hangar is present. AddMoneyEffect counts
 * the total prize label up to a given amount and plays coin sounds while it counts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoScreen : MonoBehaviour
{
    /// <summary>
    /// Must be set before the object is activated, because OnEnable reads it at once.
    /// </summary>
    public MissionInfo _missionInfo;
    public Image _image;
    public Text _title;
    public Text _description;
    public Text _objective1;
    public Text _objective2;
    public Text _objective3;
    public Text _objective1Prize;
    public Text _objective2Prize;
    public Text _objective3Prize;
    public Text _totalPrize;
    public GameObject _star1Empty;
    public GameObject _star2Empty;
    public GameObject _star3Empty;

    public Sprite _missionNotFinished;
    public Sprite _missionFinished;

    Tweener tweener;
    /// <summary>
    /// Current counted value that the tween writes; it is rounded only for display.
    /// </summary>
    float total = 0;

    /// <summary>
    /// Unscaled time since the last coin sound; it carries over between counts.
    /// </summary>
    float soundDelay = 0;

    public AudioSource audioSource;
    public AudioClip cointSound;

    void Start()
    {
        Gold gold = FindObjectOfType<Gold>();
    }

    void OnEnable()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();

        // VideoAdRewardButton later reads CurrentMission and CurrentMissionInfo to compute the
        // reward.
        gameManager.CurrentMission = _missionInfo._id;
        gameManager.CurrentMissionInfo = _missionInfo;

        gameManager.CurrentPlane = _missionInfo._helicopterId;

        _title.text = _missionInfo._title;
        _objective1.text = _missionInfo._objective1;
        _objective2.text = _missionInfo._objective2;
        _objective3.text = _missionInfo._objective3;
        _objective1Prize.text = _missionInfo._objective1Prize.ToString();
        _objective2Prize.text = _missionInfo._objective2Prize.ToString();
        _objective3Prize.text = _missionInfo._objective3Prize.ToString();
        _description.text = _missionInfo._description;

        GameProgress gameProgress = FindObjectOfType<GameManager>().GetProgress();
        bool star1 = gameProgress.IsStarUnlocked(_missionInfo._id, 0);
        bool star2 = gameProgress.IsStarUnlocked(_missionInfo._id, 1);
        bool star3 = gameProgress.IsStarUnlocked(_missionInfo._id, 2);

        _star1Empty.SetActive(!star1);
        _star2Empty.SetActive(!star2);
        _star3Empty.SetActive(!star3);
        _image.sprite = star1 ? _missionFinished : _missionNotFinished;

        // The helicopter preview is updated only when a Hangar exists in the scene.
        Hangar hangar = FindObjectOfType<Hangar>();
        if (hangar != null)
        {
            hangar.UpdateHelicopter(_missionInfo._helicopterId);
        }

    }

    public void AddMoneyEffect(int amount)
    {
        // Killing the running tween first means a new call restarts the count from 0 and no two
        // counts write total at once.
        if (tweener != null)
        {
            tweener.Kill();
        }

        // SetUpdate(true) drives the tween by unscaled time, so it still runs when timeScale is 0.
        tweener = DOTween.To((x) => total = x, 0, amount, 1f)
            .SetUpdate(true)
            .OnUpdate(() =>
            {
                if (_totalPrize != null)
                {
                    _totalPrize.text = Mathf.Round(total).ToString();
                }

                soundDelay += Time.unscaledDeltaTime;

                // A sound plays once more than 0.1 s has built up. At 60 frames per second that is
                // about every seventh update.
                if (soundDelay > 0.1f)
                {
                    if (audioSource != null)
                    {
                        audioSource.PlayOneShot(cointSound);
                    }

                    soundDelay = 0;
                }
            });
    }
}
