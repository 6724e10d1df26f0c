/*
 * On start, activates the mission object at index GameManager.CurrentMission, and holds the win
 * and lose screens that Mission shows when it ends.
 */
using UnityEngine;


public class MissionManager : MonoBehaviour
{
	public GameObject[] _missions = null;
	public MissionMeta[] Meta = null;
    public MissionInfoScreen _winScreen;
    public MissionInfoScreen _loseScreen;

	private void Start()
	{
		var gameManager = FindObjectOfType<GameManager>();

		var mission = _missions[gameManager.CurrentMission];
		// A null slot leaves no mission active.
		if(mission != null)
			mission.SetActive(true);
	}
}

/// <summary>
/// Icon and background colour for each mission, serialised so they can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class MissionMeta
{
	public Sprite Icon;
	public Color BG;
}
