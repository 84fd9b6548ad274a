/*
 * Each frame, shows levelsComplete once both the enemy and turret parents have no children left.
 */
using UnityEngine;

public class MissionsCompleted : MonoBehaviour {
	public GameObject enemeies;
	public GameObject turruts;
	public GameObject levelsComplete;
	// Update is called once per frame
	void Update () {

		if (enemeies.transform.childCount < 1 && turruts.transform.childCount < 1)
		{
			levelsComplete.SetActive(true);
		}
	}
}
