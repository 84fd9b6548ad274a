/*
 * When enabled, sets this object's AudioSource volume from the saved sound or music preference; if
 * both flags are set, the music value wins.
 */
using UnityEngine;

public class SoundMusicHandler : MonoBehaviour
{
    public bool music, sound;
    // Use this for initialization
    private void OnEnable()
    {
        if (sound)
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sound", 1);
        }
        if (music)
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music", 1);
        }
    }
}
