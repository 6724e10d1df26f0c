/*
 * At start, sets the attached AudioSource's mute and volume from saved preferences. It uses the
 * music settings when the Inspector flag marks it as music, and the sound settings otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioInitializer : MonoBehaviour
{
    [SerializeField]
    bool _isMusic;

    void Start()
    {
        AudioSource audioSource = GetComponent<AudioSource>();

        if (_isMusic)
        {
            audioSource.mute = PlayerPrefsHelper.GetMusicMute();
            audioSource.volume = PlayerPrefsHelper.GetMusicVolume();
        }
        else
        {
            audioSource.mute = PlayerPrefsHelper.GetSoundMute();
            audioSource.volume = PlayerPrefsHelper.GetSoundVolume();
        }
    }
}
