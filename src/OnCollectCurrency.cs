/*
 * When the Player enters the trigger, this adds gold through LoadData and destroys its whole root
 * object.
 */
using UnityEngine;

public class OnCollectCurrency : MonoBehaviour {
	LoadData ld = new LoadData();
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="Player")
		{

			ld.OnAddGold();
			Destroy(this.transform.root.gameObject);
		}
	}
}
