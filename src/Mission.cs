/*
 * Runs one mission. On enable it finds the player if none is set, subscribes Win or Lose to each
 * MissionCondition on this object according to its Type, and teleports the player to the spawn
 * point. Conditions and targets send landmarks through AddLandMark and RemoveLandMark, which pass
 * them to event listeners. When a condition fires, EndMission pauses the game, grants stars and
 * gold on a win, notifies achievements and analytics, shows the win or lose screen of the parent
 * MissionManager and deactivates this mission.
 */
using UnityEngine;


public class Mission : MonoBehaviour
{

	public GameObject _player;
	public Transform _spawnPoint;

    public event System.EventHandler<LandmarkMessageEvent> OnAddLandMark;
    public event System.EventHandler<LandmarkMessageEvent> OnRemoveLandMark;

	/// <summary>
	/// With no subscriber the landmark is dropped rather than queued, so listeners must subscribe
	/// before conditions start adding marks.
	/// </summary>
	public void AddLandMark(string ID , Vector3 position, MissionType type)
	{
		var ev = new LandmarkMessageEvent();
	
		ev.MarkID = ID;
		ev.Objective = type;
		ev.Position = position;
		if(OnAddLandMark != null){
            Debug.Log("Dispatching landmark");
			OnAddLandMark(this, ev);
        }
	}

	public void RemoveLandMark(string ID)
	{
		// Only the ID is filled in, so listeners must match removals by MarkID.
		var ev = new LandmarkMessageEvent();
	
		ev.MarkID = ID;
		if(OnRemoveLandMark != null){
            Debug.Log("Dispatching landmark removal");
			OnRemoveLandMark(this, ev);
        }
	}


	private void OnEnable()
	{


		
		if(_player == null)
		{
			_player = GameObject.FindWithTag("Player");
		}

		Subscribe();

    
        _player.GetComponent<HelicopterDynamics>().Teleport(_spawnPoint.position, _spawnPoint.rotation);

	}

	private void OnDisable()
	{
		Unsubscribe();
	}

	private void Subscribe()
	{
		// SECONDARY conditions match neither branch, so they never end the mission.
		var conditions = GetComponents<MissionCondition>();
		foreach(var item in conditions)
		{
			if(item.Type == MissionCondition.ConditionType.WIN)
				item.ConditionStatusChanged += Win;
			else if(item.Type == MissionCondition.ConditionType.LOSE)
				item.ConditionStatusChanged += Lose;
		}
	}

	private void Unsubscribe()
	{
		var conditions = GetComponents<MissionCondition>();
		foreach(var item in conditions)
		{
			if(item.Type == MissionCondition.ConditionType.WIN)
				item.ConditionStatusChanged -= Win;
			else if(item.Type == MissionCondition.ConditionType.LOSE)
				item.ConditionStatusChanged -= Lose;
		}
	}

	/// <summary>
	/// The bool is not read; any status change from a WIN condition ends the mission as won.
	/// </summary>
	public void Win(bool win)
	{
		EndMission(true);
	}

	public void Lose(bool lose)
	{
		EndMission(false);
	}

	private void EndMission(bool win)
	{
		var gameManager = FindObjectOfType<GameManager>();
		gameManager.PauseGame();

        MissionInfoScreen sceneScreen;
		if(win)
		{
            sceneScreen = GetComponentInParent<MissionManager>()._winScreen;
			// Star 0 is granted on every win, and star 2 only when the player did not restart.
			gameManager.GetProgress().UnlockStar(gameManager.CurrentMission, 0);

			if(!gameManager.DidRestart)
				gameManager.GetProgress().UnlockStar(gameManager.CurrentMission, 2);

            // Gold paid now covers star 0 and, when earned, star 2; star 1 is paid by Star on pickup.
            gameManager.GetComponent<Gold>().Add(gameManager.CurrentMissionInfo._objective1Prize + (gameManager.DidRestart ? 0 : gameManager.CurrentMissionInfo._objective3Prize));

			gameManager.Victories++;

			// cashPrize is the displayed total of every star unlocked so far, including earlier
			// plays. With prizes 100, 50 and 30, a restart, star 1 picked up earlier and star 2
			// never earned, 150 is shown while 100 is added now.
			var cashPrize = 0;
			if(gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 0))
				cashPrize += gameManager.CurrentMissionInfo._objective1Prize;
			if(gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 1))
				cashPrize += gameManager.CurrentMissionInfo._objective2Prize;
			if(gameManager.GetProgress().IsStarUnlocked(gameManager.CurrentMission, 2))
				cashPrize += gameManager.CurrentMissionInfo._objective3Prize;

            sceneScreen.AddMoneyEffect(cashPrize);
		}
		else
		{
            sceneScreen = GetComponentInParent<MissionManager>()._loseScreen;

			// Only a loss plays the death sound, through a SoundManager under the player.
			var sounds = _player.GetComponentInChildren<SoundManager>();
			if(sounds != null)
				sounds.Death(false);
		}


		FindObjectOfType<AchievementManager>().OnMissionEnd();

		var mission = gameManager.CurrentMissionInfo._title;
		// Analytics identify the mission by its title.
		AnalyticEvents.Mission(mission, MissionAction.Ended, win ? MissionResult.won : MissionResult.loss);


        sceneScreen._missionInfo = gameManager.CurrentMissionInfo;
        sceneScreen.gameObject.SetActive(true);

		// Deactivating runs OnDisable, which unsubscribes from every condition, so further status
		// changes no longer end the mission.
		this.gameObject.SetActive(false);
	}
}
