/*
 * Hides this object as soon as a collider belonging to an Aircraft enters its trigger.
 */
using UnityEngine;

public class CargoDissapear : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if(other.GetComponentInParent<Aircraft>() == null)
			return;

		this.gameObject.SetActive(false);
	}
}
