using UnityEngine;
using UnityEngine.AI;
public class NavMeshStop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The agent stays placed on the NavMesh but never walks.
		GetComponent<NavMeshAgent>().isStopped = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
