/*
 * On-screen stick that turns drag distance from the drag's start point into the aircraft's Rudder
 * and Elevator, each from 0 to 1, with 0.5 at rest.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Joystick : MonoBehaviour
{
	public Aircraft _aircraft = null;

	private float _maxDistance = 0;
	private Vector2 _center = Vector2.zero;


	private void Start()
	{
		if(_aircraft == null)
		{
			Debug.LogError("No aircraft.");
			this.enabled = false;		
			return;
		}

		// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners 0
		// and 2 give the width and corners 0 and 1 give the height.
		var corners = new Vector3[4];
		this.GetComponent<RectTransform>().GetWorldCorners(corners);

		var size = Vector2.zero;
		size.x = Mathf.Abs(corners[0].x - corners[2].x);
		size.y = Mathf.Abs(corners[0].y - corners[1].y);

		// Half the shorter side; dragging this far from the start point gives full deflection.
		_maxDistance = Mathf.Min(size.x, size.y);
		_maxDistance *= 0.5f;
	}

	public void OnBeginDrag(BaseEventData data)
	{
		_center = ((PointerEventData)data).position;
	}

	public void OnDrag(BaseEventData data)
	{
		var offset = ((PointerEventData)data).position - _center;

		_aircraft.Rudder = Mathf.InverseLerp(-_maxDistance, _maxDistance, offset.x);
		// The bounds are reversed so that dragging up lowers Elevator: with _maxDistance 100,
		// offset.y 50 gives 0.25 and -100 gives 1.
		_aircraft.Elevator = Mathf.InverseLerp(_maxDistance, -_maxDistance, offset.y);
	}

	public void OnEndDrag()
	{
		_aircraft.Rudder = 0.5f;
		_aircraft.Elevator = 0.5f;
	}
}
