using UnityEngine;
using UnityEngine.UI;

public class VolumeLoad : MonoBehaviour
{
    public AudioSource _audioSource;
     void Start()
    {


        if(transform.name== "Music slider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music", 1);
        }
        if (transform.name == "Sound slider")
        {
            GetComponent<Slider>().value = PlayerPrefs.GetFloat("Sound", 1 );
        }
    }

    
}
