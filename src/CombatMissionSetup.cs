/*
 * Shows the fire button when the combat mission starts.
 */
using UnityEngine;

public class CombatMissionSetup : MonoBehaviour
{
    [SerializeField]
    private GameObject _fireButton;
	
	void Start ()
    {
        _fireButton.SetActive(true);
	}

    
}
