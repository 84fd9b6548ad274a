/*
 * Keeps the sound and music sliders and a mute toggle in step with the "sound" and "music"
 * PlayerPrefs floats, which default to 1. OnEnable loads both values and turns mute on only when
 * both are 0. Each slider callback saves its own value. OnClickMuteAll writes 0 or 1 to both and
 * reruns OnEnable to refresh the controls.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

public class SettingsHandler : MonoBehaviour
{
    public Slider sound, music;
    public Toggle muteall;

    private void OnEnable()
    {
        sound.value = PlayerPrefs.GetFloat("sound", 1);
        music.value = PlayerPrefs.GetFloat("music", 1);
        if (sound.value > 0 || music.value > 0)
        {
            muteall.isOn = false;
        }
        else
        {
            muteall.isOn = true;
        }
    }
    public void OnChangeSoundSlider()
    {
        PlayerPrefs.SetFloat("sound", sound.value);
    }

    public void OnChangeMusicSlider()
    {
        PlayerPrefs.SetFloat("music", music.value);
    }

    public void OnClickMuteAll()
    {
        if (muteall.isOn)
        {
            PlayerPrefs.SetFloat("music", 0);
            PlayerPrefs.SetFloat("sound", 0);
        }
        else
        {
            PlayerPrefs.SetFloat("music", 1);
            PlayerPrefs.SetFloat("sound", 1);
        }
        // Reloading makes the sliders show the values just written.
        OnEnable();
    }
}
