using UnityEngine;

/// <summary>
/// Flies its Rigidbody each fixed step: the rudder turns it, the elevator moves it forward and back,
/// the throttle makes it climb or sink. Rudder and elevator are in 0..1 with 0.5 as neutral.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(GroundDetection))]
public class Aircraft : MonoBehaviour
{
    /// <summary>
    /// Degrees per second, metres per second forward and up, each at full deflection.
    /// </summary>
    [SerializeField] private float _turnSpeed = 60;
    [SerializeField] private float _forwardSpeed = 30;
    [SerializeField] private float _climbSpeed = 10;

    public float Rudder = 0.5f;
    public float Elevator = 0.5f;

    /// <summary>
    /// 1 down, 0 up.
    /// </summary>
    public float LandingGears = 1;

    /// <summary>
    /// The throttle in 0..1; 0.5 holds the height.
    /// </summary>
    public float inputThrottle_output = 0.5f;

    private Rigidbody _rigidbody;
    private GroundDetection _groundDetection;

    public bool IsGrounded { get { return _groundDetection.IsGrounded; } }

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _rigidbody.useGravity = false;
        _groundDetection = GetComponent<GroundDetection>();
    }

    private void FixedUpdate()
    {
        transform.Rotate(Vector3.up, (Rudder - 0.5f) * 2 * _turnSpeed * Time.deltaTime);

        float climb = (inputThrottle_output - 0.5f) * 2 * _climbSpeed;

        // On the ground it can only lift off.
        if (IsGrounded && climb < 0)
        {
            climb = 0;
        }

        _rigidbody.velocity = transform.forward * ((0.5f - Elevator) * 2 * _forwardSpeed) + Vector3.up * climb;
    }
}
