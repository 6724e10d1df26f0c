using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Drives the landing gear from a UI toggle and blinks its highlight while the gear is down in the
/// air.
/// </summary>
public class LandingGearsToggle : MonoBehaviour
{
	/// <summary>
	/// Seconds airborne with gear down before blinking starts; each flip then waits _blinkDuration.
	/// </summary>
	private const float _blinkStart = 2;
	private const float _blinkDuration = 0.5f;


	[SerializeField] private Aircraft _aircraft = null;
	[SerializeField] private GameObject _highlight = null;

	private Toggle _toggle = null;
	private IEnumerator _blinkCoroutine = null;
	private bool _blinking = false;


	public event Action<bool> OnStateChanged = null;


	private void Start()
	{
		_toggle = this.GetComponent<Toggle>();
	}

	public void ToggleLandingGears(bool toggle)
	{
		if(toggle)
		{
			// Gear uses 1 for down and 0 for up.
			_aircraft.LandingGears = 1;
			_highlight.SetActive(true);	//display some color to highlight the input
		}
		else
		{
			_aircraft.LandingGears = 0;
			_highlight.SetActive(false);	//display some color to highlight the input
		}

		StateChanged(toggle);
	}

	private void StateChanged(bool state)
	{
		if(OnStateChanged != null)
			OnStateChanged(state);
	}

	private void Update()
	{
		// if is togled on in the interactable mode
		// and the aircraft is NOT grounded
		// we are starting the blinking coroutine
		if(_toggle.isOn && _toggle.interactable && !_aircraft.IsGrounded)
		{
			// _blinking guards against starting a second coroutine every frame.
			if(!_blinking)
			{
				_blinking = true;
				_blinkCoroutine = Blink();
				StartCoroutine(_blinkCoroutine);
			}
		}
		// Or if we are grounded / off
		// we stop the coroutine
		else
		{
			if(_blinking)
			{
				_blinking = false;
				// Stopping leaves the highlight in whatever blink phase it was, so it is reset to
				// match the toggle.
				StopCoroutine(_blinkCoroutine);
				_highlight.SetActive(_toggle.isOn);	
			}
		}
	}

	private IEnumerator Blink()
	{
		yield return new WaitForSeconds(_blinkStart);

		while(true)
		{
			yield return new WaitForSeconds(_blinkDuration);
			_highlight.SetActive(!_highlight.activeSelf);	//flip the highlight
		}
	}
}
