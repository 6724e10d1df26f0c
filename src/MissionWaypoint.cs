/*
 * Trigger that raises WaypointReached when a helicopter's collider enters it; subclasses override
 * OnTriggerEnterPolymorphic to decide what counts, and call RaiseEvent themselves.
 */
using UnityEngine;


[RequireComponent(typeof(Collider))]
public class MissionWaypoint : MonoBehaviour
{
	public event System.Action WaypointReached;

	private void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	protected virtual void OnTriggerEnterPolymorphic(Collider other)
	{
		var heli = other.GetComponentInParent<HelicopterDynamics>();
		if(heli != null)
		{
			RaiseEvent();
		}
	}

	protected void RaiseEvent()
	{
		// With no subscriber, an error is logged and the arrival is lost.
		if(WaypointReached != null)
			WaypointReached();
		else
			Debug.LogError("Empty event.");
	}
}
