using UnityEngine;

/// <summary>
/// Grounded while the body touches something.
/// </summary>
public class GroundDetection : MonoBehaviour
{
    private int _contacts = 0;

    public bool IsGrounded { get { return _contacts > 0; } }

    private void OnCollisionEnter(Collision collision)
    {
        _contacts++;
    }

    private void OnCollisionExit(Collision collision)
    {
        _contacts--;
    }
}
