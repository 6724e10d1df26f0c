/*
 * Each time it is enabled, fills an achievement row's image, texts, bar and formatted reward from
 * its AchievementInfo. A stored claim hides the claim button, and full progress makes it
 * clickable. Claim pays the reward into the Gold beside the GameManager, hides the button and
 * records the claim by title.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementMenuItem : MonoBehaviour
{
    public AchievementInfo _info;
    public Image _image;
    public Text _title;
    public Text _description;
    public Slider _progress;
    public Text _money;
    public Button _claimButton;

    void OnEnable()
    {
        _image.sprite = _info._image;
        _title.text = _info._title;
        _description.text = _info._description;
        _progress.value = _info._progress;
        _money.text = Gold.Format(_info._money);

        bool claimed = PlayerPrefsHelper.IsAchievementClaimed(_info._title);
        if (claimed)
        {
            _claimButton.gameObject.SetActive(false);
        }
        else if(_info._progress >= 1)
        {
            _claimButton.interactable = true;
        }
    }


    public void Claim()
    {
        Gold gold = FindObjectOfType<GameManager>().GetComponent<Gold>();
        gold.Add(_info._money);
        _claimButton.gameObject.SetActive(false);
        PlayerPrefsHelper.ClaimAchievement(_info._title);
    }
}
