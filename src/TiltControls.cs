/*
 * Steers the helicopter from device tilt on each physics step. Sideways tilt becomes Yaw, and
 * forward tilt measured against a calibrated reference becomes Pitch. Each is limited to 60
 * degrees and scaled to the range -1 to 1. Calibrate stores the current pose as the neutral
 * reference and enables the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;


[RequireComponent(typeof(HelicopterDynamics))]
public class TiltControls : MonoBehaviour
{
	private const float _hardLimit = 60;

	private HelicopterDynamics _helicopter = null;
	private float _xSpeed = 0;
	private float _zySpeed = 0;
	private Vector2 _offsetZY = new Vector2(-0.5f, 0.5f);


	private void Start()
	{
		_helicopter = this.GetComponent<HelicopterDynamics>();
	}

	private void FixedUpdate()
	{
		var acceleration = Input.acceleration;

		float x = ProcessHorizontalTurn(acceleration.x);
		float y = ProcessVerticalTurn(acceleration.z, acceleration.y);

		// Hard limit at _hardLimit degrees
		x = Mathf.Clamp(x, -_hardLimit, _hardLimit);
		// Example: 30 degrees of tilt gives 0.5, and 75 degrees is clamped to 60 and gives 1.
		x /= _hardLimit;

		// Hard limit at _hardLimit degrees
		y = Mathf.Clamp(y, -_hardLimit, _hardLimit);
		y /= _hardLimit;

		_helicopter.Yaw = x;
		_helicopter.Pitch = y;
	}
	
	private float ProcessHorizontalTurn(float x)
	{
		x = Mathf.Clamp(x, -1, 1);
		// acos gives 90 degrees for a level reading, so subtracting the result from 90 gives the
		// signed tilt: x 0.5 gives acos 60 and returns 30.
		x = Mathf.Acos(x) * Mathf.Rad2Deg;

		return 90 - x;
	}

	private float ProcessVerticalTurn(float z, float y)
	{
		// Vector2.Angle is unsigned, from 0 to 180, so subtracting 90 makes a reading
		// perpendicular to the reference count as zero pitch.
		float angle = Vector2.Angle(_offsetZY, new Vector2(z, y));
		angle -= 90;

		return angle;
	}

	public void Calibrate()
	{
		// The stored vector is the current (z, y) reading turned a quarter turn, so the pose held
		// now measures 90 degrees from it and gives zero pitch.
		var acceleration = Input.acceleration;

		//We reverse it for autopitch
		_offsetZY = new Vector2(acceleration.y, -acceleration.z);
		this.enabled = true;
	}
}
