using UnityEngine;

/// <summary>
/// Shows the water drop button for firefighting missions.
/// </summary>
public class FirefightMissionSetup : MonoBehaviour
{
    public GameObject _waterDropButton;
	// Use this for initialization
	void Start ()
    {
        _waterDropButton.SetActive(true);
	}


}
