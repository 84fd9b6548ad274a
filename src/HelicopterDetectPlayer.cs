/*
 * Lets a player standing in the trigger board or leave a helicopter through DriveButton.
 * OnClickDriveHeli seats the player at the root's Sit Point when it is empty, or else unparents
 * them at this trigger's position. ComponentsStatus then switches between the player's own camera
 * and controls and the follow camera HeliCam.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelicopterDetectPlayer : MonoBehaviour
{
    public GameObject HeliCam, DriveButton;
    private GameObject player;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            player = other.gameObject;
            DriveButton.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            player = null;
            DriveButton.SetActive(false);
        }
    }
    public void OnClickDriveHeli()
    {
        GameUI.flyID = 0;
        HeliCam.GetComponent<FollowTargetCamera>().Target = transform.root;

        GameObject seat =transform.root.Find("Sit Point").gameObject;
        GameObject exit = gameObject;
        // An empty Sit Point means boarding; the player becomes its child, so they move with the
        // helicopter.
        if (seat.transform.childCount == 0)
        {
            // player is set only by the trigger, so they must be in range when this is
            // clicked.
            player.transform.SetParent(seat.transform);
            player.transform.position = seat.transform.position;
            player.transform.rotation = seat.transform.rotation;
        }
        else
        {
            player.transform.SetParent(null);
            player.transform.position = exit.transform.position;
            player.transform.rotation = exit.transform.rotation;
            // Gravity is switched on at exit, but boarding here leaves it unchanged.
            transform.root.GetComponent<Rigidbody>().useGravity = true;
        }
        // HeliCam's current state sets the direction: it is inactive on boarding, so false is
        // passed and control goes to HeliCam.
        ComponentsStatus(HeliCam.activeSelf);
    }

    public void ComponentsStatus(bool active)
    {
        AIContoller.manager.playerCamera.GetComponent<Camera>().enabled = active;
        player.GetComponent<Invector.CharacterController.vThirdPersonController>().enabled = active;
        player.GetComponent<Rigidbody>().isKinematic = !active;
        player.GetComponent<Collider>().enabled = active;
        HeliCam.SetActive(!active);
    }
}
