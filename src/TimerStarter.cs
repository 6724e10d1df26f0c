/*
 * Raises StartReached when a collider belonging to an Aircraft enters this trigger.
 */
using UnityEngine;


public class TimerStarter : MonoBehaviour
{
	public event System.Action StartReached;

	private void OnTriggerEnter(Collider other)
	{
		if(other.GetComponentInParent<Aircraft>() != null)
		{
			StartReached();
		}
	}
}
