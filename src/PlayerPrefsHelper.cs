/*
 * Maps each piece of saved game state to a key and stores it in Unity PlayerPrefs, in
 * iCloudGameSaving, or in both. Plane unlocks, stars, gold and achievements are written to both
 * stores. Unlocks, stars and claims are read only from the iCloudGameSaving copy, so they reflect
 * whatever that store holds after it loads its file and merges cloud data. Likes, ratings, ads,
 * victories, run count and audio settings live only in PlayerPrefs.
 */
using UnityEngine;
using WelbeVel.iCloud;

public static class PlayerPrefsHelper
{
    private const string _planeUnlockTag = "plane_unlocked";
    private const string _goldTag = "gold";
    private const string _missionTag = "mission";
    private const string _starTag = "star";
    private const string _socialTag = "like";
    private const string _rateTag = "rate";
    private const string _adsDiabledTag = "ads_disabled";
    private const string _victoriesTag = "victories";
    private const string _executionCountTag = "executionCount";
    private const string _soundMuteTag = "SoundBool";
    private const string _musicMuteTag = "MusicBool";
    private const string _soundVolumeTag = "Sound";
    private const string _musicVolumeTag = "Music";
    private const string _progressTag = "achievement_progress_";
    private const string _claimedTag = "achievement_claimed_";

    public static bool IsPlaneUnlocked(int id)
    {
        // Example: id 3 checks the key plane_unlocked3; a key saved only in PlayerPrefs does not
        // count here.
        return iCloudGameSaving.ContainsKey(_planeUnlockTag + id);
    }

    public static void SavePlaneUnlock(int id)
    {
        PlayerPrefs.SetInt(GetPlaneUnlockString(id), 1);
        PlayerPrefs.Save();
        // Each write to iCloudGameSaving is followed by SaveData, which rewrites the local save
        // file and sends the merged data to the cloud, or first waits for the cloud fetch if it
        // has not answered yet.
        iCloudGameSaving.SetInt(GetPlaneUnlockString(id), 1);
        iCloudGameSaving.SaveData();
    }


    public static void RestoreData()
    {
        // Cloud gold wins when the cloud store holds an int under the gold key; otherwise the
        // current PlayerPrefs gold is written back unchanged to both stores.
        SaveGold(iCloudGameSaving.GetInt(_goldTag, GetGold()));
    }
    public static void SetBoughtIAPPack(int ammount)
    {
        iCloudGameSaving.LoadData();
        // The increment runs only after the fetch completes, and this assignment replaces any
        // other handler then waiting on OnLoadedDataCompleted. Example: a stored count of 2 and an
        // amount of 1 leave 3 saved.
        iCloudGameSaving.OnLoadedDataCompleted = () =>
        {
            iCloudGameSaving.SetInt("BoughtIAPPack", iCloudGameSaving.GetInt("BoughtIAPPack", 0) + ammount);
            iCloudGameSaving.SaveData();
        };
    }
    public static int GetBoughtIAPPack()
    {
        // Reads the locally held copy, which holds cloud values only once a fetch has merged them;
        // returns 0 when the key is absent.
        return iCloudGameSaving.GetInt("BoughtIAPPack",0);
    }
    private static string GetPlaneUnlockString(int id)
    {
        return _planeUnlockTag + id;
    }

    public static int GetGold()
    {
        return PlayerPrefs.GetInt(_goldTag);
    }

    public static void SaveGold(int amount)
    {
        PlayerPrefs.SetInt(_goldTag, amount);
        PlayerPrefs.Save();
        iCloudGameSaving.SetInt(_goldTag, amount);
        iCloudGameSaving.SaveData();
    }

    public static bool GetStar(int missionID, int starID)
    {
        return iCloudGameSaving.ContainsKey(GetStarString(missionID, starID));
    }

    public static void SaveStar(int missionID, int starID)
    {
        PlayerPrefs.SetInt(GetStarString(missionID, starID), 1);
        PlayerPrefs.Save();
        iCloudGameSaving.SetInt(GetStarString(missionID, starID), 1);
        iCloudGameSaving.SaveData();
    }

    private static string GetStarString(int missionID, int starID)
    {
        // Example: mission 4, star 2 gives the key mission4star2.
        return _missionTag + missionID + _starTag + starID;
    }

    public static bool GetSocialMediaLike()
    {
        // This getter and the rating and ads getters treat the mere presence of the key as true;
        // the stored value is not read.
        return PlayerPrefs.HasKey(_socialTag);
    }

    public static void SaveSocialMediaLike()
    {
        PlayerPrefs.SetInt(_socialTag, 1);
        PlayerPrefs.Save();
    }

    public static bool GetRating()
    {
        return PlayerPrefs.HasKey(_rateTag);
    }

    public static void SaveGameRating()
    {
        PlayerPrefs.SetInt(_rateTag, 1);
        PlayerPrefs.Save();
    }

    public static bool AreAdsDisabled()
    {
        return PlayerPrefs.HasKey(_adsDiabledTag);
    }

    public static void DisableAds()
    {
        PlayerPrefs.SetInt(_adsDiabledTag, 1);
        PlayerPrefs.Save();
    }

    public static int GetVictories()
    {
        return PlayerPrefs.GetInt(_victoriesTag);
    }

    public static void SetVictories(int victories)
    {
        PlayerPrefs.SetInt(_victoriesTag, victories);
        PlayerPrefs.Save();
    }

    public static int GetExecutionCount()
    {
        return PlayerPrefs.GetInt(_executionCountTag);
    }

    public static void SetExecutionCount(int count)
    {
        PlayerPrefs.SetInt(_executionCountTag, count);
        PlayerPrefs.Save();
    }

    public static float GetSoundVolume()
    {
        // Sound defaults to full volume 1 and music to 0.5 when nothing is saved.
        return PlayerPrefs.GetFloat(_soundVolumeTag, 1);
    }

    public static void SetSoundVolume(float volume)
    {
        PlayerPrefs.SetFloat(_soundVolumeTag, volume);
        PlayerPrefs.Save();
    }

    public static float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat(_musicVolumeTag, .5f);
    }

    public static void SetMusicVolume(float volume)
    {
        PlayerPrefs.SetFloat(_musicVolumeTag, volume);
        PlayerPrefs.Save();
    }

    public static bool GetSoundMute()
    {
        // Any non-zero value counts as muted; a missing key reads 0, so audio starts unmuted.
        return PlayerPrefs.GetInt(_soundMuteTag) != 0;
    }

    public static void SetSoundMute(bool mute)
    {
        PlayerPrefs.SetInt(_soundMuteTag, mute ? 1 : 0);
        PlayerPrefs.Save();

    }

    public static bool GetMusicMute()
    {
        return PlayerPrefs.GetInt(_musicMuteTag) != 0;
    }

    public static void SetMusicMute(bool mute)
    {
        PlayerPrefs.SetInt(_musicMuteTag, mute ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static float GetAchievementProgress(string name)
    {
        return PlayerPrefs.GetFloat(_progressTag + name);
    }

    public static void SetAchievementProgress(string name, float progress)
    {
        PlayerPrefs.SetFloat(_progressTag + name, progress);
        PlayerPrefs.Save();
        iCloudGameSaving.SetFloat(_progressTag + name, progress);
        iCloudGameSaving.SaveData();
    }

    public static bool IsAchievementClaimed(string name)
    {
        return iCloudGameSaving.ContainsKey(_claimedTag + name);
    }

    public static void ClaimAchievement(string name)
    {
        PlayerPrefs.SetInt(_claimedTag + name, 1);
        PlayerPrefs.Save();
        iCloudGameSaving.SetInt(_claimedTag + name, 1);
        iCloudGameSaving.SaveData();
    }
}
