/*
 * Passes a UI slider's value straight to the aircraft's throttle input.
 */
using UnityEngine;

public class ThrottleSlider : MonoBehaviour {
    public Aircraft aircraft;

    public void OnValueChanged(float value)
    {
        aircraft.inputThrottle_output = value;
       
    }
}
