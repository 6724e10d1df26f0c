/*
 * Checks achievements end to end. One test feeds each kind its event in a mission, ends the
 * mission, compares the stored progress of all twelve titles, then restarts and reads one back.
 * The other claims a finished achievement from the menu and checks the gold, the analytics event,
 * the saved claim flag and the button's look before and after a reload.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : GameTest
{
    [Fact]
    public void EachKindUpdatesAndSavesItsProgressAtMissionEnd()
    {
        Load("Menu");
        var progress = Manager.GetProgress();
        // Saved progress set before any achievement exists: star 0 of eight missions, star 1 of
        // mission 3, and ads disabled.
        foreach (int id in new[] { 1, 2, 3, 4, 5, 6, 8, 40 })
        {
            progress.UnlockStar(id, 0);
        }
        progress.UnlockStar(3, 1);
        progress.DisableAds();
        Manager.CurrentMission = 3;

        // Created with false and activated at 395 only after its triggers are assigned, so the
        // conditions start with the drop zone known.
        var cargo = Scenes.Object("Cargo mission", null, false);
        var zone = Scenes.Add<CargoTrigger>("Drop zone");
        cargo.AddComponent<DropCargoCondition>()._triggers = new[] { zone };
        cargo.AddComponent<DropCargoHeightCheck>();
        cargo.SetActive(true);
        // The aircraft is 30 units up when the drop zone raises its event.
        Scenes.Add<Aircraft>("Helicopter").transform.position = new Vector3(0, 30, 0);
        zone.RaiseEvent();

        var launcher = Scenes.Add<FireMissile>("Launcher");
        launcher._missile = Engine.Prefab("Missile");
        launcher._missile.AddComponent<MissileScript>();
        launcher.Fire();
        var target = Scenes.Add<BoxCollider>("Target");
        target.gameObject.AddComponent<CombatTarget>();
        Find<MissileScript>().gameObject.SendMessage("OnCollisionEnter", new Collision(target));

        var waypoints = Scenes.Add<ConditionWaypoints>("Rescue");
        waypoints.Waypoints = new List<MissionWaypoint>();
        var recorder = Scenes.Add<DistanceRecorder>("Recorder");

        var holder = Scenes.Object("Achievements", null, false);
        var achievements = Scenes.Achievements(holder);
        // Fields are set while the holder is inactive; activating it at 417 starts the manager
        // with all twelve achievements wired.
        Scenes.Set(achievements[5], "_recorder", recorder);
        ((TrasportAceAchievement)achievements[9]).RescueMissions = new List<ConditionWaypoints> { waypoints };
        ((WaypointAceAchievement)achievements[10]).WaypointMissions = new List<ConditionWaypoints> { waypoints };
        Scenes.Set(holder.AddComponent<AchievementManager>(), "_achievements", achievements);
        holder.SetActive(true);
        // Activation alone has already stored full progress for this title, before any frame runs.
        Assert.Equal(1f, Progress("Customer"));

        Engine.Frame();
        // Moving the recorder 100 units after the first frame gives it a distance to measure
        // during the 36 s run.
        recorder.transform.position = new Vector3(0, 0, 100);
        Engine.Run(36);
        ((CrasherAchievement)achievements[3]).OnCrash();
        ((CuriousAchievement)achievements[4]).OnButtonPressed();
        holder.GetComponent<AchievementManager>().OnMissionEnd();

        // Listed in the order of Scenes.AchievementTitles; each is compared to three decimals, so
        // 9 / 120 means 0.075.
        var expected = new[] { 8 / 24f, 1, 1, 0.1f, 1, 0.1f, 9 / 120f, 0.6668f, 0.005f, 1, 1, 1 };
        for (int i = 0; i < expected.Length; i++)
        {
            Assert.Equal(expected[i], Progress(Scenes.AchievementTitles[i]), 3);
        }

        // Restart quits and resets the scripts' static state on the same save folder, so the 0.1
        // read at 435 must come back from saved data.
        Restart();
        Load("Menu");
        Assert.Equal(0.1f, Manager.GetComponent<AchievementInfoManager>().Infos[3]._progress, 3);
    }

    /// <summary>
    /// The achievements menu: an item with its card under a trigger, as the menu holds them.
    /// </summary>
    static Button OpenAchievementsMenu(AchievementInfo info)
    {
        var trigger = Scenes.Object("Achievements menu", null, false).AddComponent<AchievementTrigger>();
        var item = Scenes.Object("Item", trigger.transform).AddComponent<AchievementMenuItem>();
        item._info = info;
        item._image = Scenes.Add<Image>("Image", item.transform);
        item._title = Scenes.Add<Text>("Title", item.transform);
        item._description = Scenes.Add<Text>("Description", item.transform);
        item._progress = Scenes.Add<Slider>("Progress", item.transform);
        item._money = Scenes.Add<Text>("Money", item.transform);
        item._claimButton = Scenes.Add<Button>("Claim", item.transform);
        // The Image is what 494 reads as gray; the Label child is the only Text under the button,
        // so GetComponentInChildren finds it.
        item._claimButton.gameObject.AddComponent<Image>();
        Scenes.Add<Text>("Label", item._claimButton.transform);
        item.gameObject.AddComponent<AchievementCard>();
        trigger.gameObject.SetActive(true);
        Engine.Run(0.1f);
        return item._claimButton;
    }

    [Fact]
    public void AnEarnedAchievementIsClaimedOnceForItsGold()
    {
        PlayMission(1);
        var info = Manager.GetComponent<AchievementInfoManager>().Infos[4];
        // 700 gold is set on this achievement's info before it is earned; 483 expects exactly that
        // sum added.
        info._money = 700;
        Find<CuriousAchievement>().OnButtonPressed();
        PassWaypoints();
        Manager.GoToHangar();
        Engine.Run(0.1f);
        // Infos[0] is not earned: its button stays disabled with a 2 / 24 bar.
        var unearned = OpenAchievementsMenu(Manager.GetComponent<AchievementInfoManager>().Infos[0]);
        Assert.False(unearned.interactable);
        Assert.Equal("Claim", unearned.GetComponentInChildren<Text>().text);
        Assert.Equal(2 / 24f, unearned.transform.parent.GetComponent<AchievementMenuItem>()._progress.value, 3);

        var claim = OpenAchievementsMenu(info);
        Assert.True(claim.interactable);
        Assert.Equal("Claim", claim.GetComponentInChildren<Text>().text);
        Assert.Equal(1, claim.transform.parent.GetComponent<AchievementMenuItem>()._progress.value);
        // Earning alone sends no claim event; only the click at 482 does.
        Assert.DoesNotContain("AchievementClaimed Curious", AnalyticEvents.Sent);

        int gold = Gold.Amount;
        claim.onClick.Invoke();
        Assert.Equal(gold + 700, Gold.Amount);
        Assert.Single(AnalyticEvents.Sent, "AchievementClaimed Curious");
        Assert.False(claim.interactable);
        Assert.Equal("Claimed", claim.GetComponentInChildren<Text>().text);
        // The claim is stored under the achievement's key as 2.
        Assert.Equal(2, PlayerPrefs.GetInt("AchievementCurious"));

        // After the scene reloads, the item is still shown as claimed, from the saved value.
        Load("Menu");
        claim = OpenAchievementsMenu(info);
        Assert.False(claim.interactable);
        Assert.Equal("Claimed", claim.GetComponentInChildren<Text>().text);
        Assert.Equal(45, claim.GetComponentInChildren<Text>().fontSize);
        Assert.Equal(Color.gray, claim.GetComponent<Image>().color);
    }
}
