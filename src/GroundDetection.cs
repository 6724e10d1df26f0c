using UnityEngine;

/// <summary>
/// Grounded while the body touches something; a touchdown after being in the air is a landing,
/// counted for the transport ace.
/// </summary>
public class GroundDetection : MonoBehaviour
{
    private int _contacts = 0;
    private bool _hasFlown;

    public bool IsGrounded { get { return _contacts > 0; } }

    private void OnCollisionEnter(Collision collision)
    {
        if (_contacts++ == 0 && _hasFlown)
        {
            var transportAce = FindObjectOfType<TrasportAceAchievement>();
            if (transportAce != null)
                transportAce.timesLanded++;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        _contacts--;
        _hasFlown |= _contacts == 0;
    }
}
