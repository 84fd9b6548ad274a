using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerWantedLevelHandler : MonoBehaviour {

	public static int wantedlevel;
	public GameObject WantedStarsParent;

	public GameObject Heli;

	public static GameObject Inventory_Temp;

	void Start()
	{
		wantedlevel = 0;
	}
	// Update is called once per frame
	void Update () {
		// Fifteen levels map to five stars: child i/3, lit once all three of its levels are reached,
		// so wantedlevel 4 lights star 0 only.
		for ( int i = 0 ; i < 15 ; i++ ) {
			if (i < wantedlevel)
			{
				WantedStarsParent.transform.GetChild(i/3).gameObject.SetActive(true);
			} 
			else
			{
				WantedStarsParent.transform.GetChild(i/3).gameObject.SetActive(false);
			}
		}

		// Above level 9 (four stars or more) the police helicopter is switched on, if present.
		if (wantedlevel>9&&Heli)
		{
			Heli.GetComponent<TakeDamageFromPlayer>().enabled = true;
			
			Heli.GetComponent<PoliceHeliAI>().enabled = true;
			
			Heli.GetComponent<AudioSource>().enabled = true;
			
			Heli.transform.GetChild(1).gameObject.SetActive(true);
			
		}
	
	}
}
