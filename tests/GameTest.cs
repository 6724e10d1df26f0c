using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game on a save folder of its own. The engine stand-in and the
/// scripts' static state are shared, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _folder);
        Restart();
    }

    public void Dispose()
    {
        Engine.Quit();
        Directory.Delete(_folder, true);
    }

    protected string SaveFolder => _folder;

    /// <summary>
    /// Quits and starts the game again on the same save folder, as a new process would.
    /// </summary>
    protected static void Restart()
    {
        Engine.Quit();
        foreach (var type in typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
            }
        }
        Scenes.Register();
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameManager Manager => Find<GameManager>();

    protected static Gold Gold => Manager.GetComponent<Gold>();

    protected static Transform Body => GameObject.FindWithTag("Player").transform.GetChild(0);

    protected static MissionInfo Info(int id) => Manager.GetComponent<MissionInfoManager>()._missionInfos[id];

    /// <summary>
    /// Loads the scene and runs until its scripts have started.
    /// </summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// From the menu, plays the mission with this id; build, when given, makes its object in the
    /// Game scene.
    /// </summary>
    protected static MissionManager PlayMission(int id, Func<Transform, GameObject> build = null)
    {
        if (build != null)
        {
            Engine.RegisterScene("Game", () =>
            {
                Scenes.BuildGame();
                var missions = Find<MissionManager>();
                missions._missions[id] = build(missions.transform);
            });
        }
        Load("Menu");
        Manager.CurrentMission = id;
        Manager.CurrentMissionInfo = Info(id);
        Manager.PlayMission();
        Engine.Run(0.1f);
        return Find<MissionManager>();
    }

    /// <summary>
    /// The physics: other's collider entering the trigger.
    /// </summary>
    protected static void Enter(Component trigger, Component other) =>
        trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    /// <summary>
    /// The physics: a collision between the two, told to both.
    /// </summary>
    protected static void Collide(Component a, Component b)
    {
        a.gameObject.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>()));
        b.gameObject.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>()));
    }

    /// <summary>
    /// Flies the current mission's waypoints, entering each in turn.
    /// </summary>
    protected static void PassWaypoints()
    {
        foreach (var waypoint in Find<ConditionWaypoints>().Waypoints)
        {
            Enter(waypoint, Body);
            Engine.Frame();
        }
    }

    protected static float Progress(string achievement) => PlayerPrefsHelper.GetAchievementProgress(achievement);
}
