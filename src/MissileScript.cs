using UnityEngine;

/// <summary>
/// Flies forward; a collision ends it and tells its launcher whether it hit a CombatTarget. At the
/// end of its lifetime it is gone as a miss.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class MissileScript : MonoBehaviour
{
    public float _speed = 80;
    public float _lifetime = 5;

    [HideInInspector]
    public FireMissile _launcher;

    private void Start()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = transform.forward * _speed;
        Invoke("Expire", _lifetime);
    }

    private void OnCollisionEnter(Collision col)
    {
        End(col.collider.GetComponent<CombatTarget>() != null);
    }

    private void Expire()
    {
        End(false);
    }

    private void End(bool hit)
    {
        _launcher.OnMissileResult(hit);
        Destroy(gameObject);
    }
}
