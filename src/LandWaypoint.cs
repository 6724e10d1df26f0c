using UnityEngine;


/// <summary>
/// Fires the frame after something stays in the trigger while the aircraft that entered it is slower than the speed threshold.
/// </summary>
public class LandWaypoint : MissionWaypoint
{
	private float _speedThreshold = 5;

	private float _sqrSpeedThreshold = 0;
	private Rigidbody _rigidbody = null;
    private void Start()
    {
        _sqrSpeedThreshold = _speedThreshold * _speedThreshold;
    }
    private bool _pleaseUnityDontCrash = false;

    private void OnTriggerStay(Collider other)
    {
        // Stay only sets a flag; the event and sound run next in Update.
        if (_rigidbody != null && _rigidbody.velocity.sqrMagnitude < _sqrSpeedThreshold)
            _pleaseUnityDontCrash = true;
    }

	private void Update()
	{
        if (_pleaseUnityDontCrash)
        {
            _pleaseUnityDontCrash = false;
            RaiseEvent();
            // Needs a scene object named NotificationWaypoint with an AudioSource.
            GameObject.Find("NotificationWaypoint").GetComponent<AudioSource>().Play();
        }
	}

	protected override void OnTriggerEnterPolymorphic(Collider other)
	{
		var aircraft = other.GetComponentInParent<Aircraft>();
		if(aircraft != null)
			_rigidbody = aircraft.GetComponent<Rigidbody>();
	}
}
