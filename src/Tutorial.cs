/*
 * Shows a tutorial only once per PlayerPrefKey: the first enable stores 1 and shows Inventory, and
 * later enables hide this object and destroy Inventory.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject Inventory;
    public string PlayerPrefKey;
    void OnEnable()
    {
        if (PlayerPrefs.GetInt(PlayerPrefKey, 0) != 0)
        {
            gameObject.SetActive(false);
            if (Inventory)
            {
                Destroy(Inventory);
            }
            return;
        }
        else
        {
            if (Inventory)
            {
                Inventory.SetActive(true);
            }
            PlayerPrefs.SetInt(PlayerPrefKey, 1);
        }
    }
}
