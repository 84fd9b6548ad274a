/*
 * On enable, this hides the active Inventory-tagged object for one second and then shows it again.
 * Every frame it points the attached Canvas at the current MainCamera-tagged camera, one unit
 * away.
 */
using UnityEngine;
using System.Collections;

public class MiniMapCameraSwitch : MonoBehaviour {

	GameObject inventory;
	void OnEnable()
	{
		inventory = GameObject.FindGameObjectWithTag("Inventory");
		if (inventory)
		{
			inventory.SetActive(false);
		}

		StartCoroutine(wait());
	}
	void Update () {
		GetComponent<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		GetComponent<Canvas>().planeDistance = 1.0f;
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(1.0f);
		if (inventory)
		{
			inventory.SetActive(true);
		}
	}
}
