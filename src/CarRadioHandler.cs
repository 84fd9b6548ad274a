/*
 * Plays a random clip from radioclips on the attached AudioSource at start; whenever playback
 * stops, it waits five seconds and picks another random clip, so the same clip can repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarRadioHandler : MonoBehaviour
{
    public AudioClip[] radioclips;
    private bool waiting;
    void Start()
    {
        int rand = Random.Range(0, radioclips.Length);

        GetComponent<AudioSource>().clip = radioclips[rand];
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<AudioSource>().isPlaying && !waiting)
        {
            // The waiting flag stops Update from starting another delay each frame while the
            // AudioSource is silent.
            waiting = true;
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(5);

        int rand = Random.Range(0, radioclips.Length);

        GetComponent<AudioSource>().clip = radioclips[rand];
        GetComponent<AudioSource>().Play();
        waiting = false;
    }
}
