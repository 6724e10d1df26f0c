/*
 * Fills a mission's list button from its MissionInfo and the saved star progress on every enable,
 * and again whenever UpdateButton is called after the info changes. Each star's "off" overlay
 * shows while that star is locked, and the first star alone picks the finished sprite. A click
 * passes the info to the info screen before activating it, so the screen's OnEnable reads this
 * mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour
{
    public MissionInfo _missionInfo;
    public Image _image;
    public Text _title;
    public Text _money;
    public GameObject _star1off;
    public GameObject _star2off;
    public GameObject _star3off;

    public Sprite _missionNotFinished;
    public Sprite _missionFinished;

    public MissionInfoScreen _missionInfoScreen;

    void OnEnable()
    {
        UpdateButton();
    }

    public void UpdateButton()
    {
        _title.text = _missionInfo._title;
        // Shows the sum of the three prizes as a plain number, for example 100 + 200 + 300 gives
        // "600", without Gold's grouping.
        _money.text = (_missionInfo._objective1Prize + _missionInfo._objective2Prize + _missionInfo._objective3Prize).ToString();

        GameProgress gameProgress = FindObjectOfType<GameManager>().GetProgress();
        bool star1 = gameProgress.IsStarUnlocked(_missionInfo._id, 0);
        bool star2 = gameProgress.IsStarUnlocked(_missionInfo._id, 1);
        bool star3 = gameProgress.IsStarUnlocked(_missionInfo._id, 2);

        _star1off.SetActive(!star1);
        _star2off.SetActive(!star2);
        _star3off.SetActive(!star3);
        _image.sprite = star1 ? _missionFinished : _missionNotFinished;
    }

    public void ShowMissionInfoScreen()
    {
        _missionInfoScreen._missionInfo = _missionInfo;
        _missionInfoScreen.gameObject.SetActive(true);
    }
}
