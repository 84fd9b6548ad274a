using UnityEngine;
using UnityEngine.UI;

public class HelicopterDetectPlayer : MonoBehaviour
{
    public GameObject HeliCam, DriveButton;
    private GameObject temp;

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
            temp = other.gameObject;
            DriveButton.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            temp = null;
            DriveButton.SetActive(false);
        }
    }
    public void OnClickDriveHeli()
    {
        GameUI.flyID = 0;
        HeliCam.GetComponent<FollowTargetCamera>().Target = transform.root.gameObject.transform;

        // The helicopter needs a child named Sit Point under its root.
        GameObject seat =transform.root.Find("Sit Point").gameObject;
        GameObject exit = gameObject;
        if (seat.transform.childCount == 0)
        {
            // temp is set only by the trigger, so the player must be in range when this is
            // clicked.
            temp.transform.SetParent(seat.transform);
            temp.transform.position = seat.transform.position;
            temp.transform.rotation = seat.transform.rotation;
        }
        else
        {
            temp.transform.SetParent(null);
            temp.transform.position = exit.transform.position;
            temp.transform.rotation = exit.transform.rotation;
            // Gravity is turned back on when leaving, but boarding here does not turn it off.
            transform.root.GetComponent<Rigidbody>().useGravity = true;
        }
        ComponentsStatus(HeliCam.activeSelf);
    }

    /// <summary>
    /// active true gives the player back walking control and the main camera; false hands control
    /// to the helicopter camera.
    /// </summary>
    public void ComponentsStatus(bool active)
    {
        AIContoller.manager.playerCamera.GetComponent<Camera>().enabled = active;
        temp.GetComponent<Invector.CharacterController.vThirdPersonController>().enabled = active;
        temp.GetComponent<Rigidbody>().isKinematic = !active;
        temp.GetComponent<Collider>().enabled = active;
        HeliCam.SetActive(!active);
    }
}
