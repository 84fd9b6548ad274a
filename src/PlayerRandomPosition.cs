/*
 * On start, moves this object to the NavMesh point nearest a random spot within 100 units,
 * searching 100 units across all areas (-1); if none is found, it stays put.
 */
using UnityEngine;
using UnityEngine.AI;
public class PlayerRandomPosition : MonoBehaviour {
	// Use this for initialization
	void Start () {
		 Vector3 randomDir = Random.insideUnitSphere * 100;
	 
		randomDir += transform.position;
		NavMeshHit myNavHit;
		if (NavMesh.SamplePosition (randomDir, out myNavHit, 100, -1)) {
			this.transform.position =myNavHit.position  ;
		}
	}
}
