using UnityEngine;

/// <summary>
/// The helicopter as controls and missions see it: hands yaw and pitch, each in -1..1, to the body's
/// Aircraft as rudder and elevator, and puts the body where a mission spawns it.
/// </summary>
public class HelicopterDynamics : MonoBehaviour
{
    private Aircraft _body;

    /// <summary>
    /// The body that flies, a child of this object; looked up on first use, since a mission may
    /// spawn the helicopter before it wakes.
    /// </summary>
    private Aircraft Body
    {
        get
        {
            if (_body == null)
            {
                _body = GetComponentInChildren<Aircraft>();
            }

            return _body;
        }
    }

    public float Yaw { set { Body.Rudder = Mathf.InverseLerp(-1, 1, value); } }

    public float Pitch { set { Body.Elevator = Mathf.InverseLerp(-1, 1, value); } }

    public GroundDetection GroundDetectionComponent { get { return Body.GetComponent<GroundDetection>(); } }

    /// <summary>
    /// Puts the body at the given position and rotation, at rest.
    /// </summary>
    public void Teleport(Vector3 position, Quaternion rotation)
    {
        Body.transform.position = position;
        Body.transform.rotation = rotation;
        Body.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
