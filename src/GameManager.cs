/*
 * Keeps one persistent manager that holds the selected mission, helicopter and restart flag in
 * static fields, and moves between the menu and game scenes. Awake keeps the first instance across
 * loads and destroys later copies. It then resolves the starting mission to its MissionInfo
 * through the MissionInfoManager on the same object. Every scene change goes through the loading
 * screen and sets the time scale back to 1, so a paused game resumes when a mission starts or
 * restarts or the hangar opens.
 */
using UnityEngine;
using WelbeVel;
using WelbeVel.LoadingScreen;

public class GameManager : MonoBehaviour
{
    private const string _menuSceneName = "Menu";
    private const string _gameSceneName = "Game";
    private const string TUTORIAL_SAVE_KEY = "Tutorial";

    [SerializeField]
    private int _startingMission;
    [SerializeField]
    private GameObject _loadingScreen;

    /// <summary>
    /// These fields are static, so their values outlive the duplicate managers that later scenes
    /// create and destroy.
    /// </summary>
    private static int _plane;
    private static int _mission = 0;
    private static int _victories;
    private static bool _didRestart;
    private static MissionInfo _currentInfo;
    private static MissionInfoManager _missinfoman;

    public int CurrentMission { get => _mission; set => _mission = value; }
    public bool DidRestart { get => _didRestart; set => _didRestart = value; }
    public int CurrentPlane { get => _plane; set => _plane = value; }
    public bool TutorialCompleted
    {
        set => PlayerPrefs.SetInt(TUTORIAL_SAVE_KEY, value ? 1 : 0);
        // A missing key reads as 0, so the tutorial counts as not completed until the setter has
        // stored 1.
        get => PlayerPrefs.GetInt(TUTORIAL_SAVE_KEY) == 1;
    }

    public MissionInfo CurrentMissionInfo { get => _currentInfo; set => _currentInfo = value; }

    public GameProgress GetProgress()
    {
        return GetComponent<GameProgress>();
    }

    public int Victories
    {
        get => _victories;
        set
        {
            _victories = value;
            PlayerPrefsHelper.SetVictories(_victories);
        }
    }

    void Awake()
    {
        // The count includes this instance, so any manager after the first destroys its own
        // object.
        if (FindObjectsOfType<GameManager>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);

            _mission = _startingMission;

            //Sacando los ID del mapa segun la mision
            _missinfoman = GetComponent<MissionInfoManager>();
            int _missionIndex = _missinfoman.GetMissionInfoIndex(_mission);
            _currentInfo = _missinfoman._missionInfos[_missionIndex];

            Victories = PlayerPrefsHelper.GetVictories();
            // The helicopter comes from the mission's info, and PlayMission reads it again, so any
            // plane set in between is replaced when a mission starts; RestartMission keeps it.
            _plane = CurrentMissionInfo._helicopterId;
        }
    }

    public void PlayFreeFlight()
    {
        _mission = 0;
        _currentInfo = _missinfoman._missionInfos[0];
        PlayMission();
    }


    /// <summary>
    /// Cambia a la escena de misión.
    /// </summary>
    public void PlayMission()
    {
        _plane = CurrentMissionInfo._helicopterId;
        _didRestart = false;
        LoadingScreen.instance.Load(_gameSceneName);
        UnpauseGame();
    }

    /// <summary>
    /// Reinicia la misión actual.
    /// </summary>
    public void RestartMission()
    {
        _didRestart = true;
        LoadingScreen.instance.Load(_gameSceneName);
        UnpauseGame();
    }

    //Funcion crear rutas/misiones del mapa
    public void NextMission()
    {
        int _missionIndex = _missinfoman.GetMissionInfoIndex(_mission);

        int numberOfMissionsPerMap = 8;

        // A position that is a multiple of eight, including 0, sends the player to the hangar, and
        // any other position plays the next entry. For example, position 3 plays entry 4, while
        // position 8 returns to the hangar.
        if ((_missionIndex % numberOfMissionsPerMap) != 0)
        {
            CurrentMissionInfo = _missinfoman._missionInfos[_missionIndex + 1];
            _mission = CurrentMissionInfo._id;
            PlayMission();
        }
        else
        {
            GoToHangar();
        }

    }

    /// <summary>
    /// Cambia a la escena del hangar.
    /// </summary>
    public void GoToHangar()
    {
        _didRestart = false;
        LoadingScreen.instance.Load(_menuSceneName);
        UnpauseGame();
    }

    /// <summary>
    /// Pausa el juego.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Despausa el juego.
    /// </summary>
    public void UnpauseGame()
    {
        Time.timeScale = 1;
    }
}
