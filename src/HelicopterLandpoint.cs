/*
 * Waypoint that counts only a landing. Entering stores the helicopter's ground detector, leaving
 * clears it, and each physics step inside the trigger checks whether the helicopter is grounded.
 */
using UnityEngine;

public class HelicopterLandpoint : MissionWaypoint
{
	private bool _in = false;
	private GroundDetection _groundDetection = null;
	private bool _done = false;


	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		var heli = other.GetComponentInParent<HelicopterDynamics>();
		if(heli != null)
		{
			_groundDetection = heli.GroundDetectionComponent;
			_in = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		var heli = other.GetComponentInParent<HelicopterDynamics>();
		if(heli != null)
		{
			_groundDetection = null;
			_in = false;
		}
	}

	private void FixedUpdate()
	{
		// _done makes the event fire only once, even if the helicopter stays grounded or lands
		// again.
		if(!_in || _done)
			return;
		if(_groundDetection.IsGrounded)
		{
			_done = true;
			RaiseEvent();
		}
	}
}
