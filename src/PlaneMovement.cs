using UnityEngine;
using CnControls;

public class PlaneMovement : MonoBehaviour {

	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Constant forward speed; with speed 20, 20 units per second.
		transform.position += transform.forward * Time.deltaTime * speed;
		// Raw axis values rotate by degrees per frame, so turn rate depends on frame rate.
		this.transform.Rotate(CnInputManager.GetAxis("Vertical"), 0, -CnInputManager.GetAxis("Horizontal"));
	}
}
