/*
 * With the level system off, finds the object tagged Inventory, hides it, shows it again a second
 * later, and then disables this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InventoryButtonsActivator : MonoBehaviour
{
    GameObject inventory;

    private void Update()
    {
        if (!MissionSystemHandler.levelsystem)
        {
            if (!inventory)
            {
                inventory = GameObject.FindGameObjectWithTag("Inventory");
            }
            else
            {
                inventory.SetActive(false);
                StartCoroutine(wait());
            }
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);
        inventory.SetActive(true);
        enabled = false;
    }
}
