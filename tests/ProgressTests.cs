/*
 * Checks gold, saved progress and the cloud save across runs. Changes are made in the Menu scene
 * and engine time is run so they are written. Restart then begins a new run. Between runs, files
 * in SaveFolder are deleted or overwritten to stage a missing local save, an older local save or
 * an older cloud copy.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using WelbeVel.iCloud;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void GoldIsAddedRemovedFormattedShownAndSaved()
    {
        Load("Menu");
        var label = Find<GoldLabel>().GetComponent<Text>();
        Assert.Equal("0", label.text);
        // The label shows thousands separators. Removing more than the amount returns false and
        // leaves the amount unchanged, while removing exactly all of it returns true.
        Gold.Add(1234567);
        Assert.Equal("1,234,567", label.text);
        Assert.False(Gold.Remove(1234568));
        Assert.Equal(1234567, Gold.Amount);
        Assert.True(Gold.Remove(1234567));
        Assert.Equal("0", label.text);
        // SetGold updates both the label and the saved gold.
        Gold.SetGold(42);
        Assert.Equal("42", label.text);
        Assert.Equal(42, PlayerPrefsHelper.GetGold());
    }

    [Fact]
    public void ProgressIsKeptBetweenRuns()
    {
        Load("Menu");
        var progress = Manager.GetProgress();
        progress.UnlockPlane(2);
        progress.UnlockStar(5, 1);
        progress.SetSocialMediaLike();
        progress.SaveGameRating();
        progress.DisableAds();
        PlayerPrefsHelper.SetAchievementProgress("Flyer", 0.5f);
        // Time is run after the changes and again after the gold, before Restart, and every value
        // must be read back in the next run.
        Engine.Run(0.1f);
        Gold.Add(250);
        Engine.Run(0.1f);

        Restart();
        Load("Menu");
        progress = Manager.GetProgress();
        Assert.True(progress.IsPlaneUnlocked(2));
        Assert.False(progress.IsPlaneUnlocked(3));
        Assert.True(progress.IsStarUnlocked(5, 1));
        Assert.False(progress.IsStarUnlocked(5, 0));
        Assert.True(progress.GetSocialMediaLike());
        Assert.True(progress.IsGameRated());
        Assert.True(progress.AreAdsDisabled());
        Assert.Equal(250, Gold.Amount);
        // The Flyer value saved by key is expected at index 5 of the achievement infos.
        Assert.Equal(0.5f, Manager.GetComponent<AchievementInfoManager>().Infos[5]._progress);

        // Without the local save, the cloud save brings the progress back.
        Restart();
        // Deleting the local save file leaves only the cloud copy, and after a load and some time
        // the star and plane are back in preferences.
        File.Delete(Path.Combine(SaveFolder, iCloudGameSaving.saveFileName));
        Load("Menu");
        Engine.Run(0.1f);
        Assert.True(PlayerPrefsHelper.GetStar(5, 1));
        Assert.True(PlayerPrefsHelper.IsPlaneUnlocked(2));
    }

    [Fact]
    public void TheCloudMergeKeepsTheNewerValue()
    {
        var local = Path.Combine(SaveFolder, iCloudGameSaving.saveFileName);
        var cloud = Path.Combine(SaveFolder, "iCloud", "GameSaveData");
        Load("Menu");
        Engine.Run(0.1f);
        Gold.Add(100);
        Engine.Run(0.1f);
        // This snapshot holds the local save at 100 gold, and the cloud goes on to 200.
        var older = File.ReadAllBytes(local);
        Gold.Add(100);
        Engine.Run(0.1f);

        // The cloud is newer than the local save.
        Restart();
        // Putting the 100-gold file back makes the cloud the newer side, so 200 wins.
        File.WriteAllBytes(local, older);
        Load("Menu");
        Engine.Run(0.1f);
        Assert.Equal(200, iCloudGameSaving.GetInt("gold", 0));

        // The local save is newer than the cloud.
        Restart();
        var cloudAt200 = File.ReadAllBytes(cloud);
        Load("Menu");
        Engine.Run(0.1f);
        Gold.Add(100);
        Engine.Run(0.1f);
        Restart();
        // Here the local save reaches 300 and the cloud file is set back to its 200 copy, so the
        // local side is newer and 300 wins. A non-ASCII string must also round-trip.
        File.WriteAllBytes(cloud, cloudAt200);
        Load("Menu");
        Engine.Run(0.1f);
        Assert.Equal(300, iCloudGameSaving.GetInt("gold", 0));
        iCloudGameSaving.SetString("name", "José");
        Assert.Equal("José", iCloudGameSaving.GetString("name", ""));

        // Gold saved before the cloud has answered reaches the cloud once it answers.
        Restart();
        Load("Menu");
        // Gold is added right after loading, before any time passes, and the cloud still ends up
        // with 400 once the local save is deleted in the next run.
        Gold.Add(100);
        Engine.Run(0.1f);
        Restart();
        File.Delete(local);
        Load("Menu");
        Engine.Run(0.1f);
        Assert.Equal(400, iCloudGameSaving.GetInt("gold", 0));

        // A cleared save stays cleared on the next save.
        iCloudGameSaving.ClearSaveData();
        // Clearing and then saving writes an empty save that the next run keeps, so the gold key
        // is absent.
        iCloudGameSaving.SaveData();
        Engine.Run(0.1f);
        Restart();
        Load("Menu");
        Engine.Run(0.1f);
        Assert.False(iCloudGameSaving.ContainsKey("gold"));
    }

    static RestorePurchases RestoreButton(System.Action failed)
    {
        // The restore object is expected inactive as soon as it is added. Its success event runs
        // the progress RestoreData, and its failure event runs the callback.
        var restore = Scenes.Add<RestorePurchases>("Restore");
        Assert.False(restore.gameObject.activeSelf);
        restore.RestoreGameDataFromCloud = new UnityEvent();
        restore.RestoreGameDataFromCloud.AddListener(Manager.GetProgress().RestoreData);
        restore.FailedRestoreDataFromCloud = new UnityEvent();
        restore.FailedRestoreDataFromCloud.AddListener(() => failed());
        return restore;
    }

    [Fact]
    public void RestoreTakesTheGoldFromTheCloudOrReportsAFailure()
    {
        Load("Menu");
        int failed = 0;
        var button = RestoreButton(() => failed++);
        // With this first save, both restore attempts report a failure.
        button.OnPointerClick(null);
        Engine.Run(0.1f);
        button.OnPointerClick(null);
        Engine.Run(0.1f);
        Assert.Equal(2, failed);

        Gold.Add(500);
        Engine.Run(0.1f);

        // A new device: nothing local, the cloud save only.
        Restart();
        // Removing both the save file and PlayerPrefs.txt stages a new device: gold starts at 0,
        // and the restore succeeds, bringing 500 back to the amount and to the preferences.
        File.Delete(Path.Combine(SaveFolder, iCloudGameSaving.saveFileName));
        File.Delete(Path.Combine(SaveFolder, "PlayerPrefs.txt"));
        Load("Menu");
        Assert.Equal(0, Gold.Amount);
        failed = 0;
        RestoreButton(() => failed++).OnPointerClick(null);
        Engine.Run(0.1f);
        Assert.Equal(0, failed);
        Assert.Equal(500, Gold.Amount);
        Assert.Equal(500, PlayerPrefsHelper.GetGold());
    }
}
