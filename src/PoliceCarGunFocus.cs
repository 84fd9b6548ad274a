/*
 * Aims a police gun at the player and, every FireRate frames, casts a 10-unit ray forward; a hit
 * whose root is tagged Player is sent a Damage message of 1.
 */
using UnityEngine;

public class PoliceCarGunFocus : MonoBehaviour
{
    GameObject player;
    public float FireRate;
    RaycastHit hit;
    int frames;

    // Use this for initialization
    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.LookAt(player.transform);
        // For example, with FireRate 30 the gun fires on frames 0, 30, 60 and so on of its
        // lifetime.
        if (frames % FireRate == 0)
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            if (Physics.Raycast(transform.position, fwd, out hit, 10))
            {
                if (hit.transform.root.tag == "Player")
                {
                    hit.transform.root.SendMessage("Damage", 1, SendMessageOptions.DontRequireReceiver);                   
                }
            }
        }
        frames++;
    }
}
