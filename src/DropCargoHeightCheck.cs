using UnityEngine;

/// <summary>
/// Sits beside a cargo mission's DropCargoCondition: cargo reaching one of its drop zones while the
/// helicopter is at least _minHeight above the zone unlocks the cargo achievement.
/// </summary>
public class DropCargoHeightCheck : MonoBehaviour
{
    public float _minHeight = 20;

    public bool CargoUnlockAchievement { get; private set; }

    private void Awake()
    {
        // Subscribed before the condition's Start, so the winning drop is measured before the
        // mission ends.
        foreach (var trigger in GetComponent<DropCargoCondition>()._triggers)
        {
            trigger.CargoReceived += OnCargoReceived;
        }
    }

    private void OnCargoReceived(CargoTrigger trigger)
    {
        var helicopter = FindObjectOfType<Aircraft>();
        if (helicopter.transform.position.y - trigger.transform.position.y >= _minHeight)
        {
            CargoUnlockAchievement = true;
        }
    }
}
