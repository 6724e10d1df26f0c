/*
 * Toggles mute for a set of AudioSources that belong to either the music or the sound group, as
 * chosen in the Inspector. On enable it loads the saved flag and applies it to the icon and
 * sources. Each click flips the flag, applies it and saves it, so the state lasts across restarts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MuteButton : MonoBehaviour
{
    [SerializeField]
    GameObject _muteImage;
    [SerializeField]
    AudioSource[] _audioSources;
    [SerializeField]
    bool _isMusic;

    bool _clicked;

    public void OnEnable()
    {
        if (!_isMusic)
        {
            _clicked = PlayerPrefsHelper.GetSoundMute();
        }
        else
        {
            _clicked = PlayerPrefsHelper.GetMusicMute();
        }

        _muteImage.SetActive(_clicked);
        SetMute(_clicked);
    }

    public void OnClick()
    {
        _clicked = !_clicked;

        _muteImage.SetActive(_clicked);
        SetMute(_clicked);

        if (!_isMusic)
        {
            PlayerPrefsHelper.SetSoundMute(_clicked);
        }
        else
        {
            PlayerPrefsHelper.SetMusicMute(_clicked);
        }
    }

    void SetMute(bool muted)
    {
        for (int i = 0; i < _audioSources.Length; ++i)
        {
            _audioSources[i].mute = muted;
        }
    }
}
