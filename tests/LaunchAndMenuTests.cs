/*
 * Exercises launch, the menu and scene navigation through the shared GameTest helpers. Each test
 * loads a named scene, drives buttons or components directly, and advances engine time with
 * Engine.Frame or Engine.Run. It then asserts on the resulting scene objects, the GameManager and
 * the saved preferences. Restart begins a new run that keeps what was saved, which is how the
 * launch count and the single persistent manager are checked across loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchAndMenuTests : GameTest
{
    [Fact]
    public void LaunchLoadsTheMenuKeepsTheScreenAwakeAndCountsLaunches()
    {
        Load("Start");
        Engine.Frame();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.NotNull(Manager);
        Assert.Equal(1, PlayerPrefsHelper.GetExecutionCount());

        // Restart keeps saved preferences, so the second load of Start reads the stored 1 and the
        // count becomes 2.
        Restart();
        Load("Start");
        Assert.Equal(2, PlayerPrefsHelper.GetExecutionCount());
    }

    [Fact]
    public void OneGameManagerKeepsItsMissionAndVictoriesAcrossScenes()
    {
        PlayerPrefsHelper.SetVictories(4);
        // The custom Menu builder builds the normal menu and then sets the private starting
        // mission, so the manager starts on mission 9 while victories come from the value saved
        // beforehand.
        Engine.RegisterScene("Menu", () =>
        {
            Scenes.BuildMenu();
            Scenes.Set(Find<GameManager>(), "_startingMission", 9);
        });
        Load("Menu");
        var manager = Manager;
        Assert.Equal(4, manager.Victories);
        Assert.Equal(9, manager.CurrentMission);
        Assert.Same(Info(9), manager.CurrentMissionInfo);
        Assert.Equal(1, manager.CurrentPlane);

        // Loading the menu a second time must not add another manager: the only one found is the
        // instance captured before.
        Load("Menu");
        Assert.Same(manager, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>()));
    }

    [Fact]
    public void MissionButtonsShowAPageOfMissionsWithPrizeAndMissingStars()
    {
        Load("Menu");
        var area = Find<MissionButtonsArea>();
        // Star index 0 of mission 2 is unlocked before the refresh, so its button hides _star1off,
        // still shows _star2off and gets the finished sprite, while mission 1 with no stars keeps
        // the not-finished one.
        Manager.GetProgress().UnlockStar(2, 0);
        area.UpdateButtons(0);

        var second = area._buttons[1];
        Assert.Equal("Mission 2", second._title.text);
        Assert.Equal("450", second._money.text);
        Assert.False(second._star1off.activeSelf);
        Assert.True(second._star2off.activeSelf);
        Assert.Same(second._missionFinished, second._image.sprite);
        Assert.Same(area._buttons[0]._missionNotFinished, area._buttons[0]._image.sprite);

        // Entry 0, free flight, is not on a page: page 1 starts after the first eight missions.
        area.UpdateButtons(1);
        Assert.Equal("Mission 9", area._buttons[0]._title.text);
    }

    [Fact]
    public void MissionInfoScreenShowsTheMissionAndMakesItCurrent()
    {
        Load("Menu");
        var area = Find<MissionButtonsArea>();
        area.UpdateButtons(1);
        // Unlocking star index 1 hides _star2Empty while _star1Empty stays shown, and without star
        // index 0 the not-finished sprite is expected here.
        Manager.GetProgress().UnlockStar(9, 1);
        area._buttons[0].ShowMissionInfoScreen();

        var screen = Find<MissionInfoScreen>();
        Assert.Equal("Mission 9", screen._title.text);
        Assert.Equal("Pick up the star", screen._objective2.text);
        Assert.Equal("900", screen._objective1Prize.text);
        Assert.True(screen._star1Empty.activeSelf);
        Assert.False(screen._star2Empty.activeSelf);
        Assert.Same(screen._missionNotFinished, screen._image.sprite);
        Assert.Equal(9, Manager.CurrentMission);
        Assert.Same(Info(9), Manager.CurrentMissionInfo);
        Assert.Equal(1, Manager.CurrentPlane);
        // Opening the screen also makes plane 1 current, and the hangar shows only the helicopter
        // at that index.
        var helicopters = Find<Hangar>()._helicopters;
        Assert.True(helicopters[1].activeSelf);
        Assert.False(helicopters[0].activeSelf);
    }

    [Fact]
    public void MissionInfoIndexFallsBackToTheFirstEntry()
    {
        Load("Menu");
        var infos = Manager.GetComponent<MissionInfoManager>();
        // A known index comes back unchanged, and an index with no entry, such as 99, falls back
        // to 0.
        Assert.Equal(7, infos.GetMissionInfoIndex(7));
        Assert.Equal(0, infos.GetMissionInfoIndex(99));
    }

    [Fact]
    public void NavigationGoesThroughTheLoadingScreen()
    {
        Load("Menu");
        // Button 7 on the first page is mission 8, the last one on this map, which the
        // next-mission step below relies on.
        Find<MissionButtonsArea>()._buttons[7].ShowMissionInfoScreen();
        GameObject.Find("Play button").GetComponent<Button>().onClick.Invoke();
        Engine.Run(0.1f);
        Assert.NotNull(Find<WelbeVel.LoadingScreen.LoadingScreen>());
        Assert.Equal("Waypoints", Find<Mission>().name);
        Assert.False(Manager.DidRestart);

        // Pausing stops time, and restarting must set the time scale back to 1 before the reload
        // so the new mission runs.
        Manager.PauseGame();
        Assert.Equal(0, Time.timeScale);
        Scenes.Add<PlayMissionButton>("Restart").RestartMission();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.1f);
        Assert.True(Manager.DidRestart);

        // Mission 8 is the map's last: next goes to the hangar.
        Scenes.Add<PlayMissionButton>("Next").NextMission();
        Engine.Run(0.1f);
        Assert.NotNull(Find<MissionButtonsArea>());
        Assert.Equal(8, Manager.CurrentMission);

        // The number and its info are set together, because next-mission moves from the current
        // mission to mission 2 and its info.
        Manager.CurrentMission = 1;
        Manager.CurrentMissionInfo = Info(1);
        Scenes.Add<PlayMissionButton>("Next").NextMission();
        Engine.Run(0.1f);
        Assert.Equal(2, Manager.CurrentMission);
        Assert.Same(Info(2), Manager.CurrentMissionInfo);
        Assert.NotNull(Find<MissionManager>());

        Scenes.Add<GoToHangarButton>("Hangar").GoToHangar();
        Engine.Run(0.1f);
        // Leaving for the hangar unloads the mission scene, so no MissionManager remains.
        Assert.Null(Find<MissionManager>());

        Scenes.Add<FreeFlightButton>("Free flight").OnClick();
        Engine.Run(0.1f);
        Assert.Equal(0, Manager.CurrentMission);
        Assert.Equal("Free flight", Find<Mission>().name);
    }

    [Fact]
    public void SceneButtonsAndMenuTransitions()
    {
        Load("Menu");
        var from = Scenes.Object("From");
        var to = Scenes.Object("To", null, false);
        var transition = Scenes.Add<MenuTransition>("Transition");
        transition.From = from;
        transition.To = to;
        transition.Go();
        Assert.False(from.activeSelf);
        Assert.True(to.activeSelf);
        // With From cleared, Go must still run without throwing.
        transition.From = null;
        transition.Go();

        var toggler = Scenes.Add<ActiveStateToggler>("Toggler");
        toggler._target = to;
        toggler.ToggleActiveState();
        Assert.False(to.activeSelf);

        // The activator is created inactive and enabled only after its target is set, so its
        // enable-time code sees the target.
        var activator = Scenes.Object("Activator", null, false).AddComponent<Activator>();
        activator._target = to;
        activator.gameObject.SetActive(true);
        Engine.Frame();
        Assert.True(to.activeSelf);

        // Loading Game through the loader needs some engine time before the mission scene exists.
        var loader = Scenes.Add<SceneLoader>("Loader");
        loader.SceneName = "Game";
        loader.LoadScene();
        Engine.Run(0.1f);
        Assert.NotNull(Find<MissionManager>());
    }
}
