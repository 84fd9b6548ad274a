/*
 * Runs a fleeing robber car in a mission. Each frame it measures its distance to the object tagged
 * Vehicle. Beyond clearDistance the Timer UI is shown, and within it the timer is hidden; beyond
 * clearDistance − 10 its gun stops firing. Health falls through Damage messages and by 10 for each
 * collision with a Vehicle. Low health shows smoke and then fire, and below 0 it advances the
 * mission, hides the timer's grandparent and destroys itself.
 */
using UnityEngine;

public class Robber_PoliceCar : MonoBehaviour {
    public GameObject Gun;
    GameObject TimerObj;    
    public int health,SmokeAfter,FireAfter;
    public GameObject Smoke,Fire;
    public float clearDistance = 150f;
    // Use this for initialization
    void Start ()
    {
        TimerObj = GameObject.FindGameObjectWithTag("Timer");
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(Vector3.Distance(transform.position,GameObject.FindGameObjectWithTag("Vehicle").transform.position) > clearDistance)
        {
            TimerObj.SetActive(true);
        }
        else if(TimerObj)
        {
            TimerObj.SetActive(false);
        }

        // With clearDistance 150 the gun stops beyond 140, so between 140 and 150 the robber
        // neither fires nor starts the timer.
        if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Vehicle").transform.position) > clearDistance - 10)
        {
            Gun.GetComponent<PoliceCarGunFocus>().enabled = false;
        }else
        {
            Gun.GetComponent<PoliceCarGunFocus>().enabled = true;
        }
        

        if(health < SmokeAfter && Smoke)
        {
            Smoke.SetActive(true);
        }

        if(health < FireAfter && Fire)
        {
            Fire.SetActive(true);
        }

        // Health must drop below 0; exactly 0 does not end the mission.
        if(health < 0)
        {
            MissionSystemHandler.currentlevel++;
            MissionSystemHandler.me.SetActive(true);
            TimerObj.transform.parent.parent.gameObject.SetActive(false);
            Destroy(gameObject);
        }
	}

    void Damage(int damage)
    {
        health -= damage;
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.collider.tag == "Vehicle")
        {
            health -= 10;
        }
    }
}
