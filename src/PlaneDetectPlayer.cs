/*
 * Boarding a plane works through a trigger that shows the drive button, and that button toggles
 * seating the player on this seat while swapping between the player camera and HeliCam. After the
 * fly button is pressed, joystick input moves the plane's root vertically and turns it, and the
 * root keeps moving forward.
 */
using UnityEngine;
using CnControls;
using Invector.CharacterController;
using UnityEngine.UI;
public class PlaneDetectPlayer : MonoBehaviour {

	public GameObject HeliCam;
	public GameObject DriveButton;
	GameObject player;
	bool NotOnTerrain;
	RaycastHit hit;

	// Update is called once per frame
	void Update()
	{
		if (!firstclickonfly)
		{
			// Translate uses local space, so positive Vertical times -10 moves down; full input
			// gives 10 units per second downward.
			if (CnInputManager.GetAxis("Vertical")>0)
			{
				this.transform.root.Translate(Vector3.up * CnInputManager.GetAxis("Vertical") * -10 * Time.deltaTime);
			}
			else	if (this.transform.root.position.y <45 && CnInputManager.GetAxis("Vertical")<0)
				{
					// Negative input climbs, but only while the root is below world height 45.
					this.transform.root.Translate(Vector3.up * CnInputManager.GetAxis("Vertical") * -10 * Time.deltaTime);
				}
			// Full Horizontal yaws 40 degrees per second.
			this.transform.root.Rotate(Vector3.up * CnInputManager.GetAxis("Horizontal") * 40 * Time.deltaTime);
		}

		if (!firstclickonflyPlane)
			this.transform.root.Translate(Vector3.forward *  10 * Time.deltaTime);
	}

	/// <summary>
	/// Both flags start true, so no flight motion runs until onClickFlyPlane clears them.
	/// </summary>
	bool firstclickonfly= true;
	bool firstclickonflyPlane= true;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag =="Player")
		{
			player = other.gameObject;
			DriveButton.SetActive(true);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			player = null;
			DriveButton.SetActive(false);
		}
	}

	public void OnClickDrivePlane()
	{
		GameUI.flyID = 2;

		HeliCam.GetComponent<FollowTargetCamera>().Target = this.transform.root;
		GameObject seat = this.gameObject;

		// An empty seat means the player is not aboard, so this branch seats them; the other
		// branch unparents them at the seat.
		if (seat.transform.childCount == 0)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			// false keeps local values, so the player is then placed on this object.
			player.transform.SetParent(seat.transform, false);
			player.transform.position = seat.transform.position;
			player.transform.rotation = seat.transform.rotation;
			this.transform.root.GetComponent<Rigidbody>().useGravity = false;
		}
		else
		{
			player = GameObject.FindGameObjectWithTag("Player");
			player.transform.SetParent(null, true);
			player.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			player.transform.position = seat.transform.position;
			player.transform.rotation = Quaternion.identity;
			this.transform.root.GetComponent<Rigidbody>().useGravity = true;
		}

		// HeliCam's current state flips the mode: if it was inactive (boarding), on-foot control
		// turns off and HeliCam turns on.
		ComponentsStatus(HeliCam.activeSelf);
	}

	/// <summary>
	/// True restores on-foot control and hides HeliCam; false makes the player kinematic without a
	/// collider and shows HeliCam.
	/// </summary>
	public void ComponentsStatus(bool active)
    {
		AIContoller.manager.playerCamera.GetComponent<Camera>().enabled = active;
		player.GetComponent<vThirdPersonController>().enabled = active;
		player.GetComponent<Rigidbody>().isKinematic = !active;
		player.GetComponent<Collider>().enabled = active;
		HeliCam.SetActive(!active);

		if (active)
		{
			player = null;
		}
	}

	public void onClickFlyPlane()
	{
		// Only the first press has an effect.
		if (firstclickonflyPlane)
		{
			firstclickonfly = false;
			firstclickonflyPlane = false;
		}
	}
}
