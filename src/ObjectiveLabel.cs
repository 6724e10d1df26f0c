/*
 * Sets this Text to the current mission's description once, at start.
 */
using UnityEngine;
using UnityEngine.UI;


public class ObjectiveLabel : MonoBehaviour
{
	private void Start()
	{
		var gameManager = FindObjectOfType<GameManager>();
		this.GetComponent<Text>().text = gameManager.CurrentMissionInfo._description;
	}
}
