/*
 * Ten seconds after this object is enabled, raises the cargo event of the CargoTrigger on the
 * scene's CrashTrigger object; disabling the object before then cancels the countdown.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyer : MonoBehaviour
{
	private const float _time = 10;

	private void OnEnable()
	{
		StartCoroutine("SelfDestruct");
	}

	private void OnDisable()
	{
		StopCoroutine("SelfDestruct");
	}

	private IEnumerator SelfDestruct()
	{
		yield return new WaitForSeconds(_time);
		FindObjectOfType<CrashTrigger>().GetComponent<CargoTrigger>().RaiseEvent();
	}
}
