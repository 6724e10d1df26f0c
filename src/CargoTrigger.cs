/*
 * Drop zone that announces a delivery through CargoReceived when a Cargo or Water collider enters
 * it, then deactivates both objects; RaiseEvent announces a delivery without any collision.
 */
using UnityEngine;


public class CargoTrigger : MonoBehaviour
{
	public int ID = 0;


	public event System.Action<CargoTrigger> CargoReceived;


	private void OnTriggerEnter(Collider other)
	{
		OnTriggerEnterPolymorphic(other);
	}

	/// <summary>
	/// Virtual, so a subclass can change what counts as a delivery.
	/// </summary>
	protected virtual void OnTriggerEnterPolymorphic(Collider other)
	{
		// Check for cargo or water
		if(other.GetComponent<Cargo>() != null || other.GetComponent<Water>() != null)
		{
			CargoReceived(this);
	
			other.gameObject.SetActive(false);
			this.gameObject.SetActive(false);
		}
	}

	public void RaiseEvent()
	{
		CargoReceived(this);
	}
}
