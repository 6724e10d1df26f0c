/*
 * Runs an achievement's claim button from the AchievementMenuItem on the same object. On wake it
 * reads a stored state keyed by "Achievement" plus the item's shown title, and at state 2 it draws
 * the button as claimed with a full bar. A click adds the item's money to the Gold found at wake,
 * sends an analytics event, locks the button and stores state 2 under the same key. The next load
 * then shows the card as claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementCard : MonoBehaviour
{
    public AchievementMenuItem AchievementMenuItem;
    Button _button;
    public Gold Gold;

    void Awake()
    {
        Gold = FindObjectOfType<Gold>();

        _button = GetComponentInChildren<Button>();
        AchievementMenuItem = GetComponent<AchievementMenuItem>();



        if (PlayerPrefs.GetInt("Achievement" + AchievementMenuItem._title.text) == 2)
        {
            _button.GetComponent<Image>().color = Color.gray;
            _button.GetComponentInChildren<Text>().text = "Claimed";
            _button.GetComponentInChildren<Text>().fontSize = 45;

            AchievementMenuItem._progress.value = 1f;
        }
    }

    /// <summary>
    /// Adding the listener here and removing it in OnDisable keeps one listener per enable, so a
    /// re-enabled card pays only once per click.
    /// </summary>
    void OnEnable()
    {
        _button.onClick.AddListener(OnClick);
    }

    void OnDisable()
    {
        _button.onClick.RemoveListener(OnClick);
    }

    private void OnClick()
    {
        Debug.Log("werkt==============================================");
        // Pays the achievement's own money, as the item shows it, and reports the claim.
        Gold.Add(AchievementMenuItem._info._money);
        AnalyticEvents.AchievementClaimed(AchievementMenuItem._title.text);
        _button.interactable = false;
        _button.GetComponentInChildren<Text>().text = "Claimed";
        _button.GetComponentInChildren<Text>().fontSize = 45;
        PlayerPrefs.SetInt("Achievement" + AchievementMenuItem._title.text, 2);

        Debug.Log("Title: " + AchievementMenuItem._title.text);
    }
}
