/*
 * Spins this object about its local up axis at _speed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;


public class Rotor : MonoBehaviour
{
	public float _speed = 360;
	
	private void Update()
	{
		transform.Rotate(Vector3.up, _speed * Time.deltaTime);
	}
}
