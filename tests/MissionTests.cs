/*
 * Plays missions built in code and checks their conditions, rewards and heads-up display.
 * PlayMission loads a mission number and can replace its content with a builder that returns the
 * mission object. Each test then feeds contacts to the player's body or to dropped objects through
 * the Enter and Collide helpers or SendMessage, and advances time. It asserts on stars, gold,
 * achievements, the win and lose screens and the radar. A condition's WIN or LOSE type decides
 * which screen it leads to.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Builds a mission named Special under the given parent, adds one condition of type T with the
    /// given WIN or LOSE type, and hands the condition out so the builder can configure it before
    /// the mission starts.
    /// </summary>
    static Mission MissionWith<T>(Transform parent, MissionCondition.ConditionType type, out T condition) where T : MissionCondition
    {
        var mission = Scenes.Mission("Special", parent);
        condition = mission.AddComponent<T>();
        condition.Type = type;
        return mission.GetComponent<Mission>();
    }

    [Fact]
    public void AWonMissionPaysStarsGoldAndVictoryAndShowsTheWinScreen()
    {
        var missions = PlayMission(1, parent =>
        {
            var mission = Scenes.WaypointMission(parent, new Vector3(0, 20, 100));
            mission.GetComponent<Mission>()._spawnPoint.position = new Vector3(0, 0, 150);
            return mission;
        });
        // Touching down on spawn, then three landings.
        Find<TrasportAceAchievement>().RescueMissions.Add(Find<ConditionWaypoints>());
        var ground = Scenes.Add<BoxCollider>("Ground");
        // Each pass sends an enter and an exit against the same ground collider, four contacts in
        // all.
        for (int i = 0; i < 4; i++)
        {
            Body.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
            Body.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
        }
        PassWaypoints();

        // The waypoints win this run without a restart: star indices 0 and 2 are unlocked, index 1
        // stays locked, and gold, victories and the paused time scale follow from the win.
        var progress = Manager.GetProgress();
        Assert.True(progress.IsStarUnlocked(1, 0));
        Assert.False(progress.IsStarUnlocked(1, 1));
        Assert.True(progress.IsStarUnlocked(1, 2));
        Assert.Equal(300, Gold.Amount);
        Assert.Equal(1, Manager.Victories);
        Assert.Equal(0, Time.timeScale);
        Assert.False(missions._missions[1].activeSelf);
        Assert.Contains("Mission Mission 1 Ended won", AnalyticEvents.Sent);
        // Mission stars is expected at 0.6668 after this win, while Transport ace and Flyer stay
        // at 0 despite the landings.
        Assert.Equal(0.6668f, Progress("Mission stars"), 3);
        Assert.Equal(0, Progress("Transport ace"));
        Assert.Equal(0, Progress("Flyer"));

        // The prize counts up while the game is paused.
        var screen = missions._winScreen;
        Assert.True(screen.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("300", screen._totalPrize.text);
        Assert.True(screen.audioSource.OneShotCount > 5);
    }

    [Fact]
    public void ARestartedMissionMissesTheNoRestartStar()
    {
        // The restart is remembered through the reload, so star index 2 stays locked and only 100
        // gold is paid, which the win screen's count-up also shows.
        PlayMission(1);
        Manager.RestartMission();
        Engine.Run(0.1f);
        PassWaypoints();
        Assert.True(Manager.GetProgress().IsStarUnlocked(1, 0));
        Assert.False(Manager.GetProgress().IsStarUnlocked(1, 2));
        Assert.Equal(100, Gold.Amount);
        Engine.Run(1.1f);
        Assert.Equal("100", Find<MissionManager>()._winScreen._totalPrize.text);
    }

    [Fact]
    public void AConditionRaisesOnlyWhenItsStateChanges()
    {
        var condition = Scenes.Add<CombatCondition>("Combat");
        int raised = 0;
        // The handler counts events: the second DestroyTarget leaves the condition met, so no
        // second event is raised.
        condition.ConditionStatusChanged += met => raised++;
        condition.DestroyTarget();
        condition.DestroyTarget();
        Assert.True(condition.IsConditionMet);
        Assert.Equal(1, raised);
    }

    [Fact]
    public void WaypointsGoInOrderWithRadarMarksAndSounds()
    {
        var missions = PlayMission(2, parent =>
        {
            // The three waypoint kinds are plain, land and helicopter pad. All of them start
            // inactive, and the condition is expected to enable only the first, which also gets
            // the single radar blip.
            var mission = MissionWith(parent, MissionCondition.ConditionType.WIN, out ConditionWaypoints condition);
            condition._sound = mission.gameObject.AddComponent<AudioSource>();
            condition.Waypoints = new List<MissionWaypoint>
            {
                Scenes.Add<MissionWaypoint>("Plain", mission.transform),
                Scenes.Add<LandWaypoint>("Land", mission.transform),
                Scenes.Add<HelicopterLandpoint>("Pad", mission.transform)
            };
            condition.Waypoints.ForEach(w => w.gameObject.SetActive(false));
            return mission.gameObject;
        });
        var waypoints = Find<ConditionWaypoints>().Waypoints;
        var sound = Find<ConditionWaypoints>()._sound;
        var radar = Find<Radar>();
        Assert.True(waypoints[0].gameObject.activeSelf);
        Assert.False(waypoints[1].gameObject.activeSelf);
        Assert.Single(radar.GetComponentsInChildren<Blip>());

        // Reaching a waypoint hides it, shows the next one and plays the condition's sound once,
        // and after a second the radar blip carries the next mark.
        Enter(waypoints[0], Body);
        Assert.False(waypoints[0].gameObject.activeSelf);
        Assert.True(waypoints[1].gameObject.activeSelf);
        Assert.Equal(1, sound.PlayCount);
        Engine.Run(1.1f);
        Assert.Equal("Waypoint_0_1", Assert.Single(radar.GetComponentsInChildren<Blip>()).MarkID);

        // A land waypoint is reached on the frame after the helicopter stays in it slower than 5 m/s.
        Enter(waypoints[1], Body);
        var stay = (Vector3 velocity) =>
        {
            Body.GetComponentInParent<Rigidbody>().velocity = velocity;
            waypoints[1].gameObject.SendMessage("OnTriggerStay", Body.GetComponent<Collider>());
            Engine.Frame();
        };
        // At 10 m/s the land waypoint is not reached, so the pad stays hidden. At zero velocity
        // the next frame reaches it and plays the waypoint notification once.
        stay(new Vector3(0, 0, 10));
        Assert.False(waypoints[2].gameObject.activeSelf);
        stay(Vector3.zero);
        Assert.Equal(1, GameObject.Find("NotificationWaypoint").GetComponent<AudioSource>().PlayCount);
        Assert.True(waypoints[2].gameObject.activeSelf);

        // The pad needs the helicopter inside and on the ground.
        Enter(waypoints[2], Body);
        // Being inside the pad is not enough: it stays active until a ground collision arrives and
        // a frame passes, which wins the mission and brings the condition's sound count to 3.
        Engine.Run(0.1f);
        Assert.True(waypoints[2].gameObject.activeSelf);
        Body.gameObject.SendMessage("OnCollisionEnter", new Collision(Scenes.Add<BoxCollider>("Ground")));
        Engine.Frame();
        Assert.True(missions._winScreen.gameObject.activeSelf);
        Assert.Equal(3, sound.PlayCount);
    }

    /// <summary>
    /// Builds a cargo mission. Both mission setups get inactive buttons, and two triggers share one
    /// condition: the second is a cargo-only zone that also carries a CrashTrigger. A water
    /// indicator holds three charge objects, and the target amount is how many deliveries win.
    /// </summary>
    static GameObject CargoMission(Transform parent, int target)
    {
        var mission = MissionWith(parent, MissionCondition.ConditionType.WIN, out DropCargoCondition condition);
        mission.gameObject.AddComponent<DropCargoMissionSetup>()._dropButton = Scenes.Object("Drop button", null, false);
        mission.gameObject.AddComponent<FirefightMissionSetup>()._waterDropButton = Scenes.Object("Water button", null, false);
        var zone = Scenes.Add<CargoTrigger>("Drop zone", mission.transform);
        condition._triggers = new[] { zone, Scenes.Add<CargoTriggerOnce>("Cargo only zone", mission.transform) };
        condition._triggers[1].gameObject.AddComponent<CrashTrigger>();
        condition._targetAmount = target;
        mission.gameObject.AddComponent<WaterIndicator>()._charges = new[] { Scenes.Object("Charge 1"), Scenes.Object("Charge 2"), Scenes.Object("Charge 3") };
        mission.gameObject.AddComponent<DropCargoHeightCheck>();
        return mission.gameObject;
    }

    [Fact]
    public void CargoDroppedIntoDropZonesWinsAfterTheTargetAmount()
    {
        var missions = PlayMission(3, parent => CargoMission(parent, 2));
        // The setup is expected to show the drop button it was given.
        Assert.True(GameObject.Find("Drop button").activeSelf);
        var zones = Find<DropCargoCondition>()._triggers;
        var heightCheck = Find<DropCargoHeightCheck>();

        // In this mission the gun's drop creates a Cargo object, expected two units below the
        // origin.
        Find<WaterGun>().DropWater();
        var cargo = Find<Cargo>();
        Assert.Equal(-2, cargo.transform.position.y, 3);
        // A delivery deactivates the cargo and the used zone and removes Charge 1. One of two
        // deliveries does not win yet, and after a second the radar marks the next drop-off.
        Enter(zones[0], cargo);
        Assert.False(cargo.gameObject.activeSelf);
        Assert.False(zones[0].gameObject.activeSelf);
        Assert.False(GameObject.Find("Charge 1") != null);
        Assert.False(missions._winScreen.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("DropOff0_2", Assert.Single(Find<Radar>().GetComponentsInChildren<Blip>()).MarkID);

        // The second delivery goes into the cargo-only zone and reaches the target of 2. Charge 3
        // is still present, and the height-check achievement stays locked.
        Find<WaterGun>().DropWater();
        Enter(zones[1], Find<Cargo>());
        Assert.True(missions._winScreen.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Charge 3"));
        Assert.False(heightCheck.CargoUnlockAchievement);
    }

    [Fact]
    public void WaterChargesAndTimedDeliveryCount()
    {
        var missions = PlayMission(3, parent => CargoMission(parent, 3));
        Assert.True(GameObject.Find("Water button").activeSelf);
        var gun = Find<WaterGun>();
        // A water prefab with a disabled collider and a rigidbody replaces the gun's drop, so the
        // collider switch and the falling speed can be checked.
        var water = Engine.Prefab("Water");
        water.AddComponent<BoxCollider>().enabled = false;
        water.AddComponent<Rigidbody>();
        water.AddComponent<Water>();
        gun._water = water;
        var button = Scenes.Add<Button>("Water drop").gameObject.AddComponent<WaterDropButton>();
        // Clicking the button and then dropping water makes the button non-interactable until the
        // drop's second has passed.
        button.OnClick();
        gun.DropWater();
        Assert.False(button.GetComponent<Button>().interactable);

        // The water falls, and its collider is on after a second.
        var drop = Find<Water>();
        Assert.False(drop.GetComponent<Collider>().enabled);
        Engine.Run(1.1f);
        Assert.True(drop.GetComponent<Collider>().enabled);
        Assert.True(drop.GetComponent<Rigidbody>().velocity.y < -10);
        Assert.True(button.GetComponent<Button>().interactable);

        // The cargo-only zone ignores water; the other one counts it.
        var zones = Find<DropCargoCondition>()._triggers;
        // Water entering the cargo-only zone leaves Charge 1 in place, while the same drop
        // entering the other zone removes it.
        Enter(zones[1], drop);
        Assert.NotNull(GameObject.Find("Charge 1"));
        gun.DropWater();
        Engine.Run(1.1f);
        var late = UnityEngine.Object.FindObjectsOfType<Water>().Last();
        Enter(zones[0], drop);
        Assert.Null(GameObject.Find("Charge 1"));
        // The later drop is expected to be gone within ten seconds, and Unity's == null comparison
        // detects a destroyed object.
        Engine.Run(10);
        Assert.True(late == null);

        // Delivered by itself ten seconds after the crate is enabled.
        Scenes.Object("Timed crate").AddComponent<AutoDestroyer>();
        // At 9.9 s the timed crate has not delivered and Charge 2 remains, while 0.2 s later, past
        // ten seconds, the charge is gone.
        Engine.Run(9.9f);
        Assert.NotNull(GameObject.Find("Charge 2"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Charge 2"));

        var pickup = Scenes.Add<CargoDissapear>("Pickup");
        // The pickup ignores the water gun and disappears only when the body enters. Two counted
        // deliveries are below the target of 3, so there is no win.
        Enter(pickup, Find<WaterGun>());
        Assert.True(pickup.gameObject.activeSelf);
        Enter(pickup, Body);
        Assert.False(pickup.gameObject.activeSelf);
        Assert.False(missions._winScreen.gameObject.activeSelf);
    }

    [Fact]
    public void MissilesDestroyTargetsUntilTheCombatMissionIsWon()
    {
        var missions = PlayMission(4, parent =>
        {
            var mission = MissionWith(parent, MissionCondition.ConditionType.WIN, out CombatCondition condition);
            // The target count is private, so it is set through Scenes.Set. Two targets, 100 and
            // 101 units ahead, each get a collider and their own explosion sound.
            Scenes.Set(condition, "_targetCount", 2);
            Scenes.Set(mission.gameObject.AddComponent<CombatMissionSetup>(), "_fireButton", Scenes.Object("Fire button", null, false));
            for (int i = 0; i < 2; i++)
            {
                var target = Scenes.Add<CombatTarget>("Target " + i, mission.transform);
                target.gameObject.AddComponent<BoxCollider>();
                target._sound = Scenes.Add<AudioSource>("Explosion " + i);
                target.transform.position = new Vector3(0, 0, 100 + i);
            }
            return mission.gameObject;
        });
        Assert.True(GameObject.Find("Fire button").activeSelf);
        var radar = Find<Radar>();
        // Each target shows one radar blip.
        Assert.Equal(2, radar.GetComponentsInChildren<Blip>().Length);
        var launcher = Find<FireMissile>();

        launcher.Fire();
        Engine.Run(0.1f);
        var missile = Find<MissileScript>();
        // After 0.1 s the missile is expected more than 5 units ahead.
        Assert.True(missile.transform.position.z > 5);
        var target0 = GameObject.Find("Target 0").GetComponent<CombatTarget>();
        // A hit deactivates the target, plays its explosion once and removes its blip, and the
        // missile is destroyed within 1.1 s.
        Collide(target0, missile);
        Engine.Run(1.1f);
        Assert.False(target0.gameObject.activeSelf);
        Assert.True(missile == null);
        Assert.Equal(1, GameObject.Find("Explosion 0").GetComponent<AudioSource>().PlayCount);
        Assert.Single(radar.GetComponentsInChildren<Blip>());
        Assert.False(missions._winScreen.gameObject.activeSelf);

        launcher.Fire();
        Engine.Frame();
        Collide(GameObject.Find("Target 1").GetComponent<CombatTarget>(), Find<MissileScript>());
        // The second hit reaches the count of 2 and wins, and with no miss the combat ace is
        // complete.
        Assert.True(missions._winScreen.gameObject.activeSelf);
        Assert.Equal(1f, Progress("Combat ace"));
    }

    [Fact]
    public void AMissileThatMissesSpoilsTheCombatAce()
    {
        PlayMission(1);
        var launcher = Find<FireMissile>();
        launcher.Fire();
        Engine.Frame();
        // A missile striking something that is not a target spoils the achievement.
        Collide(Find<MissileScript>(), Scenes.Add<BoxCollider>("Rock"));
        Assert.False(launcher.UnlockAchievement);

        Restart();
        PlayMission(1);
        launcher = Find<FireMissile>();
        launcher.Fire();
        // A missile that hits nothing lasts between 4.9 and 5.1 seconds and spoils the achievement
        // as well.
        Engine.Run(4.9f);
        Assert.NotNull(Find<MissileScript>());
        Engine.Run(0.2f);
        Assert.Null(Find<MissileScript>());
        Assert.False(launcher.UnlockAchievement);
    }

    [Fact]
    public void TheTimerStartsAtItsTriggerCountsDownAndEndsTheMission()
    {
        var missions = PlayMission(5, parent =>
        {
            var mission = MissionWith(parent, MissionCondition.ConditionType.LOSE, out TimeCondition condition);
            condition._startTrigger = Scenes.Add<TimerStarter>("Start line", mission.transform);
            condition._label = Scenes.Object("Timer", null, false).AddComponent<Text>().gameObject.AddComponent<TimerLabel>();
            condition._timeLimitInSeconds = 70;
            return mission.gameObject;
        });
        // Five seconds pass before the start line is reached and the label stays hidden, because
        // the countdown waits for its trigger.
        Engine.Run(5);
        var label = UnityEngine.Object.FindObjectsOfType<TimeCondition>().Single()._label;
        Assert.False(label.gameObject.activeSelf);

        Enter(Find<TimerStarter>(), Body);
        Engine.Frame();
        var text = label.GetComponent<Text>();
        // With a 70 s limit, one frame after the trigger the label shows 01:09. After 61 s more it
        // shows 00:08 with a red channel of 211 instead of white, and 9 s later the time has run
        // out, so the LOSE condition shows the lose screen.
        Assert.Equal("01:09", text.text);
        Assert.Equal(Color.white, text.color);
        Engine.Run(61);
        Assert.Equal("00:08", text.text);
        Assert.Equal(211, text.color.r);
        Assert.False(missions._loseScreen.gameObject.activeSelf);
        Engine.Run(9);
        Assert.True(missions._loseScreen.gameObject.activeSelf);
    }

    [Fact]
    public void CrashingLosesTheMissionAndCountsForTheCrasher()
    {
        var missions = PlayMission(6, parent =>
        {
            var mission = MissionWith(parent, MissionCondition.ConditionType.LOSE, out ConditionCrash condition);
            Scenes.Add<CrashTrigger>("Crash zone", mission.transform);
            return mission.gameObject;
        });
        var sounds = Find<SoundManager>();
        sounds._engine.Play();

        // Entering a crash trigger ends the mission as lost. The engine sound stops, the death
        // sound plays once and a loss event is sent. Crasher moves to 0.1, and no victory or star
        // is given.
        Enter(Find<CrashTrigger>(), Body);
        Assert.True(missions._loseScreen.gameObject.activeSelf);
        Assert.False(missions._winScreen.gameObject.activeSelf);
        Assert.False(sounds._engine.isPlaying);
        Assert.Equal(1, sounds._death.PlayCount);
        Assert.Contains("Mission Mission 6 Ended loss", AnalyticEvents.Sent);
        Assert.Equal(0.1f, Progress("Crasher"), 3);
        Assert.Equal(0, Manager.Victories);
        Assert.False(Manager.GetProgress().IsStarUnlocked(6, 0));
    }

    [Fact]
    public void AStarPaysItsPrizeOnlyTheFirstTime()
    {
        PlayMission(1);
        // Two stars for the same slot in one run: the water gun never collects them and the body
        // does. Gold stays at 50 after the second star, so only the first one pays.
        for (int run = 0; run < 2; run++)
        {
            var star = Scenes.Add<Star>("Star");
            star._sound = Scenes.Add<AudioSource>("Star sound");
            Enter(star, Find<WaterGun>());
            Assert.True(star.gameObject.activeSelf);
            Enter(star, Body);
            Assert.False(star.gameObject.activeSelf);
            Assert.Equal(1, star._sound.PlayCount);
            Assert.True(Manager.GetProgress().IsStarUnlocked(1, 1));
            Assert.Equal(50, Gold.Amount);
        }
    }

    [Fact]
    public void RadarBlipsFadeTurnWithTheHeadingAndZoomCycles()
    {
        PlayMission(1);
        var radar = Find<Radar>();
        var blip = Assert.Single(radar.GetComponentsInChildren<Blip>());
        var missions = Find<MissionManager>();
        // The blip takes its icon from the checkpoint entry of Meta and its background from entry
        // 0, and it starts nearly transparent before fading in over a second.
        Assert.Same(missions.Meta[(int)MissionType.CheckPoint].Icon, blip.transform.FindChild("Icon").GetComponent<Image>().sprite);
        Assert.Equal(missions.Meta[0].BG, blip.GetComponent<Image>().color);
        Assert.True(blip.GetComponent<CanvasGroup>().alpha < 0.2f);
        Engine.Run(1);
        Assert.Equal(1, blip.GetComponent<CanvasGroup>().alpha);
        // 100 m ahead at 15 m a radar unit.
        Assert.Equal(100 / 15f, blip.transform.localPosition.y, 3);

        // Turning the body to 90 degrees turns the radar rotator to 90 and its compass child to
        // 270.
        Body.localEulerAngles = new Vector3(0, 90, 0);
        Engine.Frame();
        var rotator = radar.transform.GetChild(0);
        Assert.Equal(90, rotator.localEulerAngles.z, 2);
        Assert.Equal(270, rotator.FindChild("Compass").GetChild(0).localEulerAngles.z, 2);

        // Each ReScale steps the zoom from x1 to x4 and then wraps. Ending on x2, after 0.6 s the
        // ratio is 30, twice the 15 of x1.
        foreach (var zoom in new[] { "x2", "x3", "x4", "x1", "x2" })
        {
            radar.ReScale();
            Assert.Equal(zoom, radar.ZoomText.text);
        }
        Engine.Run(0.6f);
        Assert.Equal(30, radar.Ratio, 3);

        // Reaching the waypoint makes the old blip fade: it is near half alpha at 0.5 s and
        // destroyed by 1.1 s, leaving only the new mark.
        Enter(Find<ConditionWaypoints>().Waypoints[0], Body);
        Engine.Run(0.5f);
        var old = radar.GetComponentsInChildren<Blip>().Single(b => b.MarkID == blip.MarkID);
        Assert.InRange(old.GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
        Engine.Run(0.6f);
        Assert.True(blip == null);
        Assert.Single(radar.GetComponentsInChildren<Blip>());
    }
}
