using UnityEngine;
using UnityEngine.UI;

public class SwipeRotate : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Moved)
            {
                // One finger dragged sideways turns the object around y at half a degree per
                // pixel, opposite to the drag.
                transform.Rotate(0f, touch.deltaPosition.x * -0.5f, 0f);
            }
        }
	}
}
