/*
 * When clicked, opens a social page, the store listing, a publisher search or the platform's
 * achievements screen, depending on the type chosen in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SocialButton : MonoBehaviour, IPointerClickHandler
{
    public enum SocalType
    {
        Facebook,
        Instagram,
        Twitter,
        Website,
        RateMe,
        Achievements,
    }

    public SocalType socalType;


    [Header("For Website and Rate only")]

    public string iOSGameID = string.Empty;
    public string iOSPublisherID = string.Empty;
    public string AndroidGameID = string.Empty;
    public string AndroidPublisherID = string.Empty;

    public void OnPointerClick(PointerEventData eventData)
    {
        switch (socalType)
        {
            case SocalType.Facebook:
                Application.OpenURL("https://www.facebook.com/WelbeVel");
                break;
            case SocalType.Instagram:
                Application.OpenURL("https://instagram.com/welbevel/");
                break;

            case SocalType.Twitter:
                Application.OpenURL("https://twitter.com/welbevel");
                break;

            case SocalType.Website:
                MoreGames();
                break;

            case SocalType.RateMe:
                Rate();
                break;

            case SocalType.Achievements:
                // Shows the achievements screen of whichever social platform Social is set up
                // with.
                Social.ShowAchievementsUI();
                break;
        }
    }

    void Rate()
    {
        // Builds the Google Play web listing address from AndroidGameID.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AndroidGameID);
    }


    void MoreGames()
    {
        // The market: scheme lets Android hand the store search for publisher AndroidPublisherID
        // to the store app.
        Application.OpenURL("market://search?q=pub:" + AndroidPublisherID);
    }
}
