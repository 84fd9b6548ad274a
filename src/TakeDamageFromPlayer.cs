/*
 * Keeps health for a human, vehicle or other damageable object and reacts to it each frame. Hurt
 * humans shoot back, then flee, then die; other objects smoke and burn past their thresholds,
 * explode at zero, and below zero record stats, spawn wreckage or a reward and remove themselves.
 * Collisions with vehicles, tanks and humans lower health on this object or on the one hit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;

public class TakeDamageFromPlayer : MonoBehaviour {
	
	public int health;
	
	public int SmokeAfter;
	public int FireAfter;
	public int RunAfter;
	
	public GameObject Smoke;
	public GameObject Fire;
	public GameObject Explosion;
	public GameObject Destroyed;
	public GameObject Reward;
	public GameObject Gun;
    public string [] DestroyComponents;


    LoadData ld= new LoadData();
	bool exploded;

	
	// use this for initialization
	void Start () {
		
		// Overrides any inspector value, so the thresholds, including the fixed 75 below, are
		// measured against a start of 100.
		health = 100;
		
	}
	
	void Update () {

        if (gameObject.tag == "Human")
        {
            if (health< 0)
            {
                // The kill counts once, on the frame the human dies.
                if (!GetComponent<Animator>().GetBool("Died")) ld.OnAddKills();
                GetComponent<Animator>().SetBool("Died",true);
                Destroy(gameObject,5f);
                for (int i = 0; i < DestroyComponents.Length; i++)
                {
                    Destroy(GetComponent(DestroyComponents[i]));
                }
            }
            else if (health >= RunAfter && health < 75)
            {
                // From RunAfter up to 74 the human stops, faces the player and shoots; with
                // RunAfter 40, health 60 lands here.
                GetComponent<Animator>().SetBool("Shot", true);
                transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
                Gun.SetActive(true);
                if (GetComponent<NavMeshAgent>())
                {
                    GetComponent<NavMeshAgent>().speed = 0;
                }
            }
            else if(health < RunAfter && health>0)
            {
                // Below RunAfter but still positive, the gun is put away and the agent runs at
                // speed 2.
                Gun.SetActive(false);
                GetComponent<Animator>().SetBool("Shot", false);
                GetComponent<Animator>().SetFloat("Forward",1f);
                if (GetComponent<NavMeshAgent>())
                {
                    GetComponent<NavMeshAgent>().speed = 2;
                }
            }
        }
        else
        {


            // Smoke and fire are separate checks: with SmokeAfter 60 and FireAfter 30, health 50
            // shows only smoke and 20 shows both.
            if (health < SmokeAfter && Smoke)
            {

                Smoke.SetActive(true);

            }

            if (health < FireAfter&&Fire)
            {

                Fire.SetActive(true);

            }

            // At zero or below, an explosion spawns once. A player-driven vehicle is also removed
            // two seconds later by wait().
            if (health <= 0 && !exploded)
            {
                exploded = true;
                if (Explosion)
                {
                    Instantiate(Explosion, transform.position, transform.rotation);
                }
                if (GetComponent<AIVehicle>()&& GetComponent<AIVehicle>().vehicleStatus==VehicleStatus.Player)
                {
                    StartCoroutine(wait());
                }

            }



            // Only health below zero counts as destroyed, once: the DestorySelf added below marks it.
            // Stats update and the object removes itself.
            if (health < 0 && !GetComponent<DestorySelf>())
            {
                if (gameObject.tag == "Human")
                {
                    

                    ld.OnAddKills();
                }
                else
                {
                    
                    ld.OnAddCarDestroyed();

                }

                if (Explosion)
                {
                    Instantiate(Explosion, transform.position, transform.rotation);
                }
                gameObject.AddComponent<DestorySelf>();
                gameObject.GetComponent<DestorySelf>().destoryTime = 5;

                if (Destroyed)
                {

                    // Wreckage takes this object's rotation with its yaw reduced by 90 degrees.
                    Instantiate(Destroyed, transform.position, Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - 90, transform.eulerAngles.z));

                }
                else if (Reward)
                {
                    // A reward is used only when there is no wreckage, and is placed at ground
                    // height y=0.
                    Instantiate(Reward, new Vector3(transform.position.x, 0, transform.position.z), Quaternion.Euler(new Vector3(-90, 0, 90)));
                }
            }
        }

        
	}
	
	void Damage (int damage)
	{
		// No clamping, so health can fall well below zero; the below-zero checks still catch it.
		health-=damage;
		
	}
	
	void OnCollisionEnter (Collision other)
	{
        

		if(other.collider.tag=="Vehicle")
		{
            if (gameObject.tag == "Tank")
            {

                // A tank sets the vehicle it hits to exactly 0, which triggers that vehicle's
                // explosion but not its below-zero destruction; anything else loses 10.
                other.transform.root.GetComponent<TakeDamageFromPlayer>().health = 0;
            }
            else
            {
                health -= 10;
            }
        }
		
		
		if(other.collider.tag=="Tank")
		{
			// Touching a tank sets -1, below zero, so Update destroys this object on its next
			// frame.
			health=-1;
		}

        if(other.collider.tag=="Human")
        {
            if (gameObject.tag == "Tank")
            {
                // A tank kills a human outright; anything else takes 10 from it. The human's root
                // must carry this component.
                other.transform.root.GetComponent<TakeDamageFromPlayer>().health=-1;
            }
            else
            {
                other.transform.root.GetComponent<TakeDamageFromPlayer>().health -=10;
            }

        }
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(2);
		// Destroy takes effect at the end of the frame, so the next line still runs and shows the
		// Canvas child at index 6.
		Destroy(this.gameObject);
		GameObject.Find("Canvas").transform.GetChild(6).gameObject.SetActive(true);


	}

}
