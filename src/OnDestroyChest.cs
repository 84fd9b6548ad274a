/*
 * Destroying this object also destroys its root object.
 */
using UnityEngine;

public class OnDestroyChest : MonoBehaviour {
	void OnDestroy()
	{
		Destroy(this.transform.root.gameObject);
	}
}
