using UnityEngine;

/// <summary>
/// The helicopter's launcher: Fire spawns the missile prefab here, facing forward. The combat
/// achievement unlocks once missiles have been fired and none missed.
/// </summary>
public class FireMissile : MonoBehaviour
{
    public GameObject _missile;

    private int _fired = 0;
    private int _missed = 0;

    public bool UnlockAchievement { get { return _fired > 0 && _missed == 0; } }

    public void Fire()
    {
        GameObject missile = Instantiate(_missile, transform.position, transform.rotation);
        missile.GetComponent<MissileScript>()._launcher = this;
        _fired++;
    }

    public void OnMissileResult(bool hit)
    {
        if (!hit)
        {
            _missed++;
        }
    }
}
