/*
 * A player entering the trigger advances the static mission level, reactivates the mission handler
 * object and hides this checkpoint; a vehicle whose root AIVehicle is player-driven only shows
 * getout, if assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CheckPointHandler : MonoBehaviour
{
    public GameObject missionsystemhandler, getout;
    public static bool incar;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MissionSystemHandler.currentlevel++;
            missionsystemhandler.SetActive(true);
            gameObject.SetActive(false);
        }

        else if (other.tag == "Vehicle")
        {
            if (other.transform.root.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player)
            {
                if (getout)
                {
                    getout.SetActive(true);
                }
            }
        }
    }
}
