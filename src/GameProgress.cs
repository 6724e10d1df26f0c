/*
 * Caches the player's unlocked planes, earned stars and like, rating and ad flags in static fields
 * loaded once from PlayerPrefsHelper, and writes every change back through it. Each public method
 * calls Init first, so the cache is filled on first use whatever the call order. After that, every
 * instance shares the same cache.
 */
using UnityEngine;

public class GameProgress : MonoBehaviour
{
    private const int _starsPerMission = 3;
    private const int _missions = 51;

    private static bool _initOK;

    public Gold _gold;

    private static bool[] _isPlaneUnlocked = null;

    private static bool[] _stars;

    private static bool _socialMediaLike;

    private static bool _gameRated;

    private static bool _areAdsDisabled;

    public bool IsPlaneUnlocked(int id)
    {
        Init();

        // Only ids 0 to 4 exist; any other id throws IndexOutOfRangeException.
        return _isPlaneUnlocked[id];
    }

    public void UnlockPlane(int id)
    {
        Init();

        _isPlaneUnlocked[id] = true;
        PlayerPrefsHelper.SavePlaneUnlock(id);
    }

    public bool IsStarUnlocked(int missionID, int starID)
    {
        Init();
        return _stars[GetStarIndex(missionID, starID)];
    }

    public void UnlockStar(int missionID, int starID)
    {
        Init();
        _stars[GetStarIndex(missionID, starID)] = true;
        PlayerPrefsHelper.SaveStar(missionID, starID);
    }

    public bool GetSocialMediaLike()
    {
        Init();
        return _socialMediaLike;
    }

    public void SetSocialMediaLike()
    {
        Init();
        _socialMediaLike = true;
        PlayerPrefsHelper.SaveSocialMediaLike();
    }

    public bool IsGameRated()
    {
        Init();
        return _gameRated;
    }

    public void SaveGameRating()
    {
        Init();

        _gameRated = true;
        PlayerPrefsHelper.SaveGameRating();
    }

    public bool AreAdsDisabled()
    {
        Init();
        return _areAdsDisabled;
    }

    public void DisableAds()
    {
        Init();

        _areAdsDisabled = true;
        PlayerPrefsHelper.DisableAds();
    }

    private void Init()
    {
        if (_initOK)
        {
            return;
        }

        // Three slots per mission over 51 missions gives 153 flags.
        _stars = new bool[_missions * _starsPerMission];

        // Because _initOK is static, only the Gold of the instance that runs Init first receives
        // the stored amount and the save-on-change subscription.
        _gold.Add(PlayerPrefsHelper.GetGold());
        _gold.AmountChanged += OnGoldChange;

        _isPlaneUnlocked = new bool[5];
        // Plane 0 counts as unlocked without any saved key.
        _isPlaneUnlocked[0] = true;
        for (int i = 1; i < _isPlaneUnlocked.Length; i++)
        {
            _isPlaneUnlocked[i] = PlayerPrefsHelper.IsPlaneUnlocked(i);
        }

        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i] = PlayerPrefsHelper.GetStar(GetMissionID(i), GetStarID(i));
        }

        _socialMediaLike = PlayerPrefsHelper.GetSocialMediaLike();
        _gameRated = PlayerPrefsHelper.GetRating();
        _areAdsDisabled = PlayerPrefsHelper.AreAdsDisabled();
        _initOK = true;
    }

    private void OnGoldChange(int amount)
    {
        PlayerPrefsHelper.SaveGold(amount);
    }

    private int GetStarIndex(int missionID, int starID)
    {
        // Example: mission 4, star 2 maps to 4 * 3 + 2 = 14, and GetMissionID and GetStarID turn
        // 14 back into 4 and 2.
        return (missionID * _starsPerMission) + starID;
    }
    private int GetMissionID(int index)
    {
        return index / _starsPerMission;
    }
    private int GetStarID(int index)
    {
        return index % _starsPerMission;
    }

    private void Start()
    {
        Init();
    }

    public void RestoreData()
    {
        PlayerPrefsHelper.RestoreData();
        _gold.SetGold(PlayerPrefsHelper.GetGold());

        // The bought pack count from the cloud store is added only when the RestoreData preference
        // holds 1.
        if (PlayerPrefs.GetInt("RestoreData", 0) == 1)
        {
            _gold.Add(PlayerPrefsHelper.GetBoughtIAPPack());
            PlayerPrefs.GetInt("RestoreData", 1);
        }
    }
}
