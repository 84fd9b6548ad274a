/*
 * Reports a player, or a vehicle whose status is Player, entering this trigger to the
 * AchievementsHandler two levels up, then deactivates the parent.
 */
using UnityEngine;

public class AchievementPointHandler : MonoBehaviour {

	void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
			transform.parent.parent.GetComponent<AchievementsHandler>().OnTriggerPlayerAchievement();
            transform.parent.gameObject.SetActive(false);
        }
		else if (other.tag == "Vehicle" && other.transform.root.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player)
        {
			// The object's name picks the achievement code; other names report nothing but still
			// hide the parent.
			if (this.gameObject.name == "Kill Peoples") {
				transform.parent.parent.GetComponent<AchievementsHandler>().OnTriggerVehicleAchievements(1);
			} else if (this.gameObject.name == "Points") {
				transform.parent.parent.GetComponent<AchievementsHandler>().OnTriggerVehicleAchievements(0);
			} 
            transform.parent.gameObject.SetActive(false);
		}
    }
}
