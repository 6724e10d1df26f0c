/*
 * Drives a set of AudioSources from a slider, for either sound or music. Start loads the saved
 * volume into the slider and the sources. OnValueChanged saves each new value and applies it to
 * every source.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    [SerializeField]
    private AudioSource[] _audioSources;

    [SerializeField]
    private bool isMusic;

    private void Start()
    {
        float volume = 0;
        if (!isMusic)
        {
            volume = PlayerPrefsHelper.GetSoundVolume();
        }
        else
        {
            volume = PlayerPrefsHelper.GetMusicVolume();
        }
        GetComponent<Slider>().value = volume;
        SetVolume(volume);
    }

    public void OnValueChanged(float volume)
    {
        if (!isMusic)
        {
            PlayerPrefsHelper.SetSoundVolume(volume);
        }
        else
        {
            PlayerPrefsHelper.SetMusicVolume(volume);
        }

        SetVolume(volume);
    }

    private void SetVolume(float volume)
    {
        // Every source gets the same value as given, with no scaling.
        for (int i = 0; i < _audioSources.Length; i++)
        {
            _audioSources[i].volume = volume;
        }
    }
}
