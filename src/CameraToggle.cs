/*
 * Switches between the exterior and cockpit views by inverting active states on each call: the
 * shared exterior camera and crosshairs, plus the exterior renderer, cockpit camera and interior
 * object of plane GameManager.CurrentPlane.
 */
using UnityEngine;


public class CameraToggle : MonoBehaviour
{
	[SerializeField] private GameObject _exteriorCamera = null;
	[SerializeField] private MeshRenderer[] _exteriors = null;
	[SerializeField] private GameObject[] _interiors = null;
	[SerializeField] private GameObject[] _exteriorCockpitCameras = null;
    [SerializeField] private GameObject _crossHairs = null;

    public void Toggle()
	{
		// The three per-plane arrays must use the same order, with an entry for every value
		// CurrentPlane can take.
		var gameManager = FindObjectOfType<GameManager>();
		var id = gameManager.CurrentPlane;

		_exteriorCamera.SetActive(!_exteriorCamera.activeSelf);
		_exteriors[id].enabled = !_exteriors[id].enabled;
		_exteriorCockpitCameras[id].SetActive(!_exteriorCockpitCameras[id].activeSelf);
        _crossHairs.SetActive(!_crossHairs.activeSelf);

        _interiors[id].SetActive(!_interiors[id].activeSelf);
	}
   
}
