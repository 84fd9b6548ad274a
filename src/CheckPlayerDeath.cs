/*
 * Once the third-person controller's health drops below 1, waits two seconds and then activates
 * the child at index 6 of the object named Canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckPlayerDeath : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Invector.CharacterController.vThirdPersonController>().currentHealth < 1)
        {
            StartCoroutine(wait());
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        GameObject.Find("Canvas").transform.GetChild(6).gameObject.SetActive(true);
    }
}
