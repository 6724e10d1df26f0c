/*
 * Turns this object every frame to face the object tagged Player; if there is no player at start,
 * it logs an error and disables itself.
 */
using UnityEngine;


public class StarParticles : MonoBehaviour
{
	private Transform _target = null;


	private void Start()
	{
		var player = GameObject.FindWithTag("Player");
		if(player == null)
		{
			Debug.LogError("No player.");
			this.enabled = false;
			return;
		}

		_target = player.transform;
	}

	private void Update()
	{
		transform.LookAt(_target);
	}
}
