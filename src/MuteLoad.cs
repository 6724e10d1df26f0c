/*
 * At start, mutes one AudioSource and shows its mute icon when the source is named Music and the
 * saved MusicBool is 1, or when it is named Sound and SoundBool is 1. The object's name, not an
 * Inspector flag, decides which key applies, and any other name leaves the source untouched.
 */
using UnityEngine;

public class MuteLoad : MonoBehaviour
{
    public GameObject _muteImage;
    public AudioSource _audioSouce;
    public GameObject _audioSouceObject;
    bool _clicked;

    public void Start()
    {


        if (_audioSouce.name == "Music" && PlayerPrefs.GetInt("MusicBool") == 1 )
        {
            _muteImage.SetActive(true);
            _audioSouce.mute = true;
        }

        if (_audioSouce.name == "Sound" && PlayerPrefs.GetInt("SoundBool") == 1)
        {
            _muteImage.SetActive(true);
            // Sound is muted as music is, so MuteButton can unmute it.
            _audioSouce.mute = true;
        }

        _clicked = (bool)_muteImage; 
    }
}
