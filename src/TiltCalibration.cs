/*
 * Button handler that calibrates the player's tilt controls to the current device pose, then hides
 * itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TiltCalibration : MonoBehaviour
{
	public void Calibrate()
	{
		var controls = GameObject.FindWithTag("Player").GetComponent<TiltControls>();
		controls.Calibrate();
		this.gameObject.SetActive(false);
	}
}
