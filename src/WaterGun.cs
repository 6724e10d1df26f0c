/*
 * Spawns a copy of the water prefab at this object's position and rotation on each call.
 */
using UnityEngine;

public class WaterGun : MonoBehaviour
{
    public GameObject _water;

    public void DropWater()
    {
        Instantiate(_water, transform.position, transform.rotation);
    }
}
