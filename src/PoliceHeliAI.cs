/*
 * Flies a police helicopter toward the player. Start enables its Animator and starts a coroutine
 * that, after 5 seconds, plays its audio and sets started. From then on Update first climbs
 * straight up to height 10. It then trails the player at an offset of −10 on x and z, turns toward
 * the player's facing, and raises the shared AIHeliFiring.fire flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoliceHeliAI : MonoBehaviour
{
    GameObject player;
    bool started;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        GetComponent<Animator>().enabled = true;
        StartCoroutine(WaitToStart());
	}
	
	// Update is called once per frame
	void Update ()
    {
        
        if(started)
        {
            if (transform.position.y < 10)
            {
                // Step is at most 5 units per frame, not scaled by deltaTime, so the climb speed
                // depends on the frame rate.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 10,
                                transform.position.z), 5f);
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x - 10, transform.position.y, player.transform.position.z - 10), 5f);
                // Turns at up to 250 degrees per second.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, player.transform.rotation, Time.deltaTime * 250f);
                AIHeliFiring.fire = true;
            }
        }
    }

    IEnumerator WaitToStart()
    {
        yield return new WaitForSeconds(5f);
        this.GetComponent<AudioSource>().Play();
        started = true;

    }
}
