/*
 * Drives a police car that chases the player while they are wanted. The trigger callbacks set two
 * flags: startfollow to chase now, and donotice when the player came close while not wanted. Each
 * frame Update re-finds the player by tag. While following, it turns off the car's driving
 * components, faces the player and creeps toward them until within 2 units, then enables the gun
 * on child 7. If a noticed player later becomes wanted, the chase starts once and the children of
 * PolicePoint are destroyed. The chase stops when the player's health falls below 1.
 */
using UnityEngine;

public class PoliceCarAI : MonoBehaviour
{
    GameObject player;
    GameObject policeparent;
    bool startfollow,donotice;
    RaycastHit hit;

    // Use this for initialization
    void Start()
    {
        policeparent = GameObject.Find("PolicePoint");
        donotice = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-fetched every frame, so the object stored by OnTriggerEnter, or the null set below,
        // only lasts until the next Update.
        player = GameObject.FindGameObjectWithTag("Player");
        if (startfollow && player)
        {
            transform.root.GetComponent<AIVehicle>().enabled = false;
            transform.root.GetComponent<VehicleControl>().enabled = false;
            transform.root.GetComponent<CarComponents>().enabled = false;
            transform.root.LookAt(player.transform);
            // Beyond 2 units the car moves 0.5 units per second, about 0.008 per frame at 60 fps;
            // within 2 units it stops and shoots.
            if (Vector3.Distance(transform.root.position, player.transform.position) > 2)
            {
                transform.root.position = Vector3.MoveTowards(transform.position, player.transform.position, 0.5f * Time.deltaTime);
                
            }
            else
            {
                // Nothing in this class turns the gun off again once it is enabled.
                transform.GetChild(7).GetComponent<PoliceCarGunFocus>().enabled = true;
            }
        }
        else if(donotice && PlayerWantedLevelHandler.wantedlevel > 0)
        {
            // Runs at most once per notice, because donotice is cleared below; from the next frame
            // the follow branch takes over.
            startfollow = true;
            foreach (Transform child in policeparent.transform)
            {
                Destroy(child.gameObject);
            }

            donotice = false;
        }
        else
        {
            // Runs every frame when neither chasing nor converting a notice, so the AI driving
            // components are kept on.
            transform.root.GetComponent<AIVehicle>().enabled = true;
            transform.root.GetComponent<VehicleControl>().enabled = true;
            transform.root.GetComponent<CarComponents>().enabled = true;
        }

        // Skipped when no player was found this frame.
        if(player && player.GetComponent<Invector.CharacterController.vThirdPersonController>().currentHealth < 1)
        {
            transform.root.GetComponent<AIVehicle>().enabled = true;
            transform.root.GetComponent<VehicleControl>().enabled = true;
            transform.root.GetComponent<CarComponents>().enabled = true;
            player = null;
            startfollow = false;
        }
    }

    /// <summary>
    /// The tag is checked on the collider's root, but the collider's own object is stored as
    /// player.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.tag == "Player" && PlayerWantedLevelHandler.wantedlevel > 0)
        {
            player = other.gameObject;
            startfollow = true;
        }else if (other.transform.root.tag == "Player" && PlayerWantedLevelHandler.wantedlevel < 1)
        {
            player = other.gameObject;
            donotice = true;
        }
    }

    /// <summary>
    /// Exit only clears state while wanted; with no wanted level donotice survives leaving, so a
    /// later wanted level still starts the chase.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.transform.root.tag == "Player" && PlayerWantedLevelHandler.wantedlevel > 0)
        {
            player = null;
            startfollow = false;
            donotice = false;
        }
    }
}
