using UnityEngine;

public class ActiveWeaponHolderHandler : MonoBehaviour {

	public GameObject[] otherweapons;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Enabling this holder hides every other weapon, so only one slot shows at a time.
	/// </summary>
	void OnEnable () {
		for(int i=0;i<otherweapons.Length;i++){
			otherweapons[i].SetActive(false);
		}
	}
}
