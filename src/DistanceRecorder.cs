using UnityEngine;

/// <summary>
/// Records the squared distances the vehicle travels between physics steps
/// in units unity uses i.e. meters
/// </summary>
public class DistanceRecorder : MonoBehaviour
{
    private float _totalSquaredDistance;
    private Vector3 _lastPosition = Vector3.zero;

    public float TotalSquaredDistance
    {
        get { return _totalSquaredDistance; }
    }

    void Start()
    {
        // Starts from the spawn position so the first step doesn't count a jump from the origin.
        _lastPosition = transform.position;
    }

    void FixedUpdate()
    {
        // Sums per-step squared lengths: two 1 m steps add 2, not the 4 of a squared 2 m.
        _totalSquaredDistance += (transform.position - _lastPosition).sqrMagnitude;
        _lastPosition = transform.position;
    }
}
