using UnityEngine;

/// <summary>
/// Records the distance the vehicle travels between physics steps
/// in units unity uses i.e. meters
/// </summary>
public class DistanceRecorder : MonoBehaviour
{
    private float _totalDistance;
    private Vector3? _lastPosition;

    public float TotalDistance
    {
        get { return _totalDistance; }
    }

    void FixedUpdate()
    {
        // Starts from the first physics step, which comes after the mission's spawn teleport, so
        // the jump to the spawn point adds nothing.
        if (_lastPosition.HasValue)
            _totalDistance += Vector3.Distance(transform.position, _lastPosition.Value);
        _lastPosition = transform.position;
    }
}
