/*
 * Destroys its object _timeToLive seconds after start; Start runs as a coroutine.
 */
using UnityEngine;
using System.Collections;


public class SelfDestruct : MonoBehaviour
{
	[SerializeField] private float _timeToLive = 3;


	private IEnumerator Start()
	{
		yield return new WaitForSeconds(_timeToLive);
		Destroy(this.gameObject);
	}
}
