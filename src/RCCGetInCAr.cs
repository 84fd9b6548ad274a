/*
 * Lets the player get into and out of a car. Entering a trigger tagged HandleTrigger stores it as
 * the handle and shows the ride button; leaving hides the button. OnClickRideCar takes the car
 * away from its AI components, parents the player to the car and freezes the character. It also
 * switches to the car camera and gives control to the RCC controller. OnClickUnRideCar undoes
 * these steps and places the player at the handle. A trigger must have set the handle before
 * either click works.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCCGetInCAr : MonoBehaviour {

    public GameObject CarCamera;
    public GameObject PlayerCamera;
    public Button RideButton;
    GameObject handle;

    // Update is called once per frame
    void Update()
    {

    }
    void Start()
    {

    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HandleTrigger")
        {
            // The handle is kept after the player leaves the trigger, so unriding can still find
            // the car.
            handle = other.gameObject;
            RideButton.gameObject.SetActive(true);
        }


    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "HandleTrigger")
        {
            RideButton.gameObject.SetActive(false);
        }
    }





    public void OnClickRideCar()
    {
        handle.transform.root.GetComponent<VehicleControl>().enabled = false;
        handle.transform.root.GetComponent<AIVehicle>().enabled = false;
        handle.transform.root.GetComponent<CarComponents>().enabled = false;
        // Keeping the world pose avoids a jump when parenting; the scale below is then applied in
        // the car's local space.
        transform.SetParent(handle.transform.root,true);       
        transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        transform.GetComponent<Invector.CharacterController.vThirdPersonController>().enabled = false;
        CarCamera.GetComponent<RCCCarCamera>().playerCar = handle.transform.root;
        CarCamera.SetActive(true);
        // A kinematic body with its collider off keeps physics from moving the character apart
        // from the car it is parented to.
        transform.GetComponent<Rigidbody>().isKinematic = true;
        transform.GetComponent<Collider>().enabled = false;
        PlayerCamera.SetActive(false);        
        handle.transform.root.GetComponent<RCCCarControllerV2>().canControl = true;
        handle.transform.root.GetComponent<RCCCarControllerV2>().KillOrStartEngine();

    }

    public void OnClickUnRideCar()
    {
        // Passing false makes the old local values the world ones, which is why position and scale
        // are set again right after.
        transform.SetParent(null,false);
        transform.position = handle.transform.position;
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        transform.GetComponent<Invector.CharacterController.vThirdPersonController>().enabled = true;
        CarCamera.SetActive(false);
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.GetComponent<Collider>().enabled = true;
        PlayerCamera.SetActive(true);
        handle.transform.root.GetComponent<RCCCarControllerV2>().canControl = false;
        handle.transform.root.GetComponent<RCCCarControllerV2>().KillOrStartEngine();

        // The AI components come back last, after the RCC controller has lost control.
        handle.transform.root.GetComponent<VehicleControl>().enabled = true;
        handle.transform.root.GetComponent<AIVehicle>().enabled = true;
        handle.transform.root.GetComponent<CarComponents>().enabled = true;
    }
}
