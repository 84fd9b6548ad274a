/*
 * Lets the player mount a dragon or plane seat and fly it. Entering the trigger shows DriveButton;
 * OnClickDriveDragon boards or dismounts, and ComponentsStatus swaps the player's controller,
 * physics and camera for the follow camera. onClickFly or onClickFlyPlane unlock the stick
 * controls in Update, and plane mode adds constant forward motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragonDetectPlayer : MonoBehaviour
{
    public GameObject HeliCam, DriveButton;
    private GameObject player;
    private bool NotOnTerrain;
    private RaycastHit hit;
    bool firstclickonfly = true;
    bool firstclickonflyPlane = true;
    private void Update()
    {
        if (!firstclickonfly)
        {

            // Climbing is allowed only while the root is below height 45, but descending has no
            // floor check; a full stick moves 10 units per second.
            if (transform.root.position.y < 45 && CnControls.CnInputManager.GetAxis("Vertical") > 0)
            {
                transform.root.Translate(Vector3.up * CnControls.CnInputManager.GetAxis("Vertical") * 10 * Time.deltaTime);
            }
            else if (CnControls.CnInputManager.GetAxis("Vertical") < 0)
            {
                transform.root.Translate(Vector3.up * CnControls.CnInputManager.GetAxis("Vertical") * 10 * Time.deltaTime);

            }
            // Horizontal turns up to 40 degrees per second; the second stick moves forward and
            // sideways at 10 units per second, with positive Horizontal_2 going right.
            transform.root.Rotate(Vector3.up * CnControls.CnInputManager.GetAxis("Horizontal") * 40 * Time.deltaTime);

            transform.root.Translate(Vector3.forward * CnControls.CnInputManager.GetAxis("Vertical_2") * 10 * Time.deltaTime);
            transform.root.Translate(Vector3.left * CnControls.CnInputManager.GetAxis("Horizontal_2") * -10 * Time.deltaTime);
        }

        if (!firstclickonflyPlane)
        {
            // Plane mode keeps moving forward at 10 units per second even with no input.
            transform.root.Translate(Vector3.forward * 10 * Time.deltaTime);
        }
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

    public void OnClickDriveDragon()
    {
        GameUI.flyID = 2;
        HeliCam.GetComponent<FollowTargetCamera>().Target = transform.root;

        GameObject seat = this.gameObject;
        // The seat's child count picks the direction: no child means the player is boarding.
        if (seat.transform.childCount == 0)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // Parenting without keeping world values keeps the player's local scale; the player is
            // then placed on the seat.
            player.transform.SetParent(seat.transform, false);
            player.transform.position = seat.transform.position;
            player.transform.rotation = seat.transform.rotation;
            transform.root.GetComponent<Rigidbody>().useGravity = false;
        }
        else
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // Unparenting keeps the world transform; scale is then forced to 0.5 and the mount's
            // gravity returns.
            player.transform.SetParent(null,true);
            player.transform.localScale = new Vector3(.5f, .5f, .5f);
            player.transform.position = seat.transform.position;
            player.transform.rotation = Quaternion.identity;
            transform.root.GetComponent<Rigidbody>().useGravity = true;
        }
        // HeliCam is inactive while on foot, so boarding passes false and disables the player's
        // camera, controller and collider, while dismounting passes true to restore them.
        ComponentsStatus(HeliCam.activeSelf);
    }


    public void ComponentsStatus(bool active)
    {
        AIContoller.manager.playerCamera.GetComponent<Camera>().enabled = active;
        player.GetComponent<Invector.CharacterController.vThirdPersonController>().enabled = active;
        player.GetComponent<Rigidbody>().isKinematic = !active;
        player.GetComponent<Collider>().enabled = active;
        HeliCam.SetActive(!active);
        if (active)
        {
            // Releasing player after dismount means the next boarding must set it again.
            player = null;
        }
    }

    public void onClickFly()
    {
        if (firstclickonfly)
        {
        // Only a root named RedDragon plays the Take Off animation; other mounts just unlock
        // flight.
        if (transform.root.name == "RedDragon")
        {
            transform.root.GetComponent<Animator>().SetBool("Take Off", true);
        }
        firstclickonfly = false;

        }
    }

    public void onClickFlyPlane()
    {
        if (firstclickonflyPlane)
        {
        // Also clears firstclickonfly, so plane mode gets the stick controls as well as forward
        // motion.
        firstclickonfly = false;
        firstclickonflyPlane = false;
        }
    }
}
