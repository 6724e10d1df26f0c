/*
 * Each frame, moves this object toward the selected pivot's position and rotation with SmoothDamp
 * over _smoothTime. Setting Pivot makes it glide to another pivot instead of jumping.
 */
using UnityEngine;

public class SmoothMove : MonoBehaviour
{
    [SerializeField]
    Transform[] _pivots;
    [SerializeField]
    float _smoothTime = 0.5f;

    /// <summary>
    /// SmoothDamp carries these velocities between frames, so motion keeps its momentum when the
    /// pivot changes.
    /// </summary>
    Vector3 _positionVelocity;
    Vector3 _rotationVelocity;

    int _currentPivot;

    /// <summary>
    /// The value must be a valid index into _pivots, because Update indexes with it on the next
    /// frame.
    /// </summary>
    public int Pivot
    {
        set
        {
            _currentPivot = value;
        }
    }

    void Update()
    {
        Transform pivot = _pivots[_currentPivot];

        transform.localPosition = Vector3.SmoothDamp(transform.localPosition, pivot.position, ref _positionVelocity, _smoothTime);

        // Euler angles are damped per axis toward the nearest equal angle, so a turn across 0/360 goes the short way.
        Vector3 current = transform.localRotation.eulerAngles;
        Vector3 target = pivot.rotation.eulerAngles;
        // For example, with current 350 and target 10, DeltaAngle gives 20, so the target becomes
        // 370 and the turn is 20 degrees rather than 340.
        target = current + new Vector3(Mathf.DeltaAngle(current.x, target.x), Mathf.DeltaAngle(current.y, target.y), Mathf.DeltaAngle(current.z, target.z));
        Vector3 rotation = Vector3.SmoothDamp(current, target, ref _rotationVelocity, _smoothTime);
        transform.localRotation = Quaternion.Euler(rotation);
    }
}
