/*
 * Drop zone variant that accepts only Cargo colliders and, unlike the base, leaves the cargo
 * object active.
 */
using UnityEngine;


public class CargoTriggerOnce : CargoTrigger
{
	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		// Check for cargo only
		if(other.GetComponent<Cargo>() != null)
		{
			RaiseEvent();
			this.gameObject.SetActive(false);
		}
	}
}
