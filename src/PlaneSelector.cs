/*
 * On start, shows the chosen plane and moves the SmoothMove pivot to the same index, so _planes
 * needs an entry at CurrentPlane.
 */
using UnityEngine;


public class PlaneSelector : MonoBehaviour
{
	[SerializeField] public GameObject[] _planes = null;
	[SerializeField] public SmoothMove _pivotSelector = null;

	private void Start()
	{
		var gameManager = FindObjectOfType<GameManager>();

		_planes[gameManager.CurrentPlane].SetActive(true);
		_pivotSelector.Pivot = gameManager.CurrentPlane;
	}
}
