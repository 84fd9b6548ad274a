/*
 * With no child left, resets the wanted level to zero, spawns a child helicopter and hands it to
 * the player.
 */
using UnityEngine;

public class PoliceHeliPointHandler : MonoBehaviour {
	public GameObject Heli;
	
	void Update()
	{
		if(transform.childCount<1)
		{
			PlayerWantedLevelHandler.wantedlevel=0;
			GameObject heli= Instantiate(Heli);
			heli.transform.SetParent(transform);
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWantedLevelHandler>().Heli=heli;

		}
	}
}
