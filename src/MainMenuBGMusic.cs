/*
 * Each frame sets the AudioSource volume from the saved music setting, default 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuBGMusic : MonoBehaviour {

	void Update()
	{
		
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music", 1.0f);
	}
}
