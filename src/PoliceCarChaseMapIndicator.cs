using UnityEngine;

/// <summary>
/// Keeps this map marker on the object named "Target", retrying the lookup each frame until it
/// exists.
/// </summary>
public class PoliceCarChaseMapIndicator : MonoBehaviour
{
    GameObject PoliceVehicle;

	// Use this for initialization
	void Start ()
    {
        PoliceVehicle = GameObject.Find("Target");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PoliceVehicle)
        {
            transform.position = PoliceVehicle.transform.position;
        }
        else
        {
            PoliceVehicle = GameObject.Find("Target");
        }
	}
}
