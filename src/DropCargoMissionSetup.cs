using UnityEngine;

/// <summary>
/// Shows the cargo drop button for this mission.
/// </summary>
public class DropCargoMissionSetup : MonoBehaviour
{
    public GameObject _dropButton;
	// Use this for initialization
	void Start ()
    {
        _dropButton.SetActive(true);
	}


}
