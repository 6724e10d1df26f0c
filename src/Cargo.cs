using UnityEngine;

/// <summary>
/// The cargo crate; a drop zone counts it as a delivery. It is dropped by a WaterGun.
/// </summary>
public class Cargo : MonoBehaviour
{
}
