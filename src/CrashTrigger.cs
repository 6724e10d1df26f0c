/*
 * When a helicopter's collider enters this trigger, tells the scene's ConditionCrash that a crash
 * happened.
 */
using UnityEngine;


public class CrashTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		var other_heli = other.GetComponentInParent<HelicopterDynamics>();

		if(other_heli != null)
			FindObjectOfType<ConditionCrash>().Crash();
	}
}
