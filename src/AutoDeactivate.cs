using UnityEngine;
using System.Collections;

public class AutoDeactivate : MonoBehaviour {

    public float time;
    /// <summary>
    /// The timer restarts every time the object is enabled, so a re-shown object hides again after
    /// time seconds.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(wait());
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
     

    IEnumerator wait()
    {
        yield return new WaitForSeconds(time);
        this.gameObject.SetActive(false);
    }
}
