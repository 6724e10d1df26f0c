/*
 * Sets the Slider on this object to the saved music or sound volume, chosen by the object's name;
 * any other name leaves the slider untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeLoad : MonoBehaviour
{
    public AudioSource _audioSource;
     void Start()
    {


        if(transform.name== "Music slider")
        {
            GetComponent<Slider>().value = PlayerPrefsHelper.GetMusicVolume();
        }
        if (transform.name == "Sound slider")
        {
            GetComponent<Slider>().value = PlayerPrefsHelper.GetSoundVolume();
        }
    }

    
}
