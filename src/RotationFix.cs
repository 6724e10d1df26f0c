using UnityEngine;


/// <summary>
/// Forces the X rotation to 90 degrees every frame.
/// </summary>
public class RotationFix : MonoBehaviour
{
	//Why fucking build gets messed up
	private const float _targetX = 90;
	
	private void Update()
	{
		Vector3 eulers = transform.rotation.eulerAngles;
		eulers.x = _targetX;
		transform.rotation = Quaternion.Euler(eulers);
	}
}
