/// <summary>
/// A landmark's objective; its value indexes MissionManager.Meta, the radar blip's icon and colour.
/// </summary>
public enum MissionType
{
    CheckPoint,
    Deliver,
    Drop
}
