/*
 * While enabled, this hides any active Inventory- and MiniMap-tagged objects each frame and holds
 * time scale at zero. Disabling it restores normal time and, when reactive is set, shows the saved
 * objects again.
 */
using UnityEngine;

public class LoadingPanelHandler : MonoBehaviour {

	private GameObject inventory;
	private GameObject minimap;

	private void Update()
	{
		if (GameObject.FindGameObjectWithTag("Inventory"))
		{
			// The reference is saved here and in the static because tag lookup skips inactive
			// objects.
			inventory = GameObject.FindGameObjectWithTag("Inventory");
			PlayerWantedLevelHandler.Inventory_Temp = inventory;
			inventory.SetActive(false);
		}
		if (GameObject.FindGameObjectWithTag("MiniMap"))
		{
			minimap = GameObject.FindGameObjectWithTag("MiniMap");
			minimap.SetActive(false);
		}

		Time.timeScale = 0.0f;
	}

	public bool reactive;

	void OnDisable()
	{

		Time.timeScale = 1.0f;

		if (reactive)
		{
			if (inventory)
			{
				inventory.SetActive(true);
			}
			else
			{
				PlayerWantedLevelHandler.Inventory_Temp.SetActive(true);
			}

			if (minimap)
			{
				minimap.SetActive(true);
			}
		}
	}
}
