/*
 * Sells ammo for the player's current weapon in exchange for gold. Start caches the player's
 * vShooterManager and the PlayfabFacebookAuthExample object that holds gold and player stats.
 * OnClickBuy prices the weapon's ammoID from the inspector fields. If the player can afford it,
 * the method adds a fixed round count to the stat keyed by that ID, deducts the price and saves.
 * Otherwise it shows an "Insufficient Funds" message. In every case it then clears
 * AmmoHandler.dontaddammo and reloads the weapon.
 */
using UnityEngine;
using Invector.ItemManager;
using UnityEngine.UI;

public class BuyBulletsInGP : MonoBehaviour
{
    private PlayfabFacebookAuthExample data;
    private vShooterManager shootermanager;
    /// <summary>
    /// Gold prices for ammo IDs 14, 17, 19, 13 and 18, set in the inspector; OnClickBuy maps each
    /// ID to its field.
    /// </summary>
    public int id_14;
    public int id_17;
    public int id_19;
    public int id_13;
    public int id_18;
    void Start()
    {
        // A Player-tagged object carrying vShooterManager must already exist when Start runs.
        shootermanager = GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager>();
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
    }

    public void OnClickBuy()
    {
        // An ammo ID not listed below keeps a price of 0, so with non-negative gold it reaches the
        // "Invalid Item" branch without spending anything.
        int x = 0;
        switch(shootermanager.rWeapon.ammoID)
        {
            case 14:
                x = id_14;
                break;
            case 17:
                x = id_17;
                break;
            case 19:
                x = id_19;
                break;
            case 13:
                x = id_13;
                break;
            case 18:
                x = id_18;
                break;
        }
        // Having exactly the price is enough, since the comparison is inclusive.
        if (data.gold >= x)
        {
            // Each ammo type adds its own count to its stat: 14 gives 25, 17 gives 15, 19 gives
            // 10, 13 gives 60 and 18 gives 2.
            if (shootermanager.rWeapon.ammoID == 14)
            {
                if (data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
                {
                    // Stats are stored as strings, so the value is parsed, incremented and written
                    // back; for example a stored "30" becomes "55". A non-numeric stored value
                    // makes int.Parse throw before any gold is taken.
                    data.playerstats[shootermanager.rWeapon.ammoID.ToString()] = (int.Parse(data.playerstats[shootermanager.rWeapon.ammoID.ToString()]) + 25).ToString();
                }
                else
                {
                    // The first purchase of this ammo type creates the key, holding only the
                    // bought amount.
                    data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), 25.ToString());
                }
                data.gold -= x;
                // Gold is deducted before the save, so the persisted data includes both the new
                // ammo and the lower balance.
                data.SaveWithOutLoadingScene();
            }
            else if (shootermanager.rWeapon.ammoID == 17)
            {
                if (data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
                {
                    data.playerstats[shootermanager.rWeapon.ammoID.ToString()] = (int.Parse(data.playerstats[shootermanager.rWeapon.ammoID.ToString()]) + 15).ToString();
                }
                else
                {
                    data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), 15.ToString());
                }
                data.gold -= x;
                data.SaveWithOutLoadingScene();
            }
            else if (shootermanager.rWeapon.ammoID == 19)
            {
                if (data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
                {
                    data.playerstats[shootermanager.rWeapon.ammoID.ToString()] = (int.Parse(data.playerstats[shootermanager.rWeapon.ammoID.ToString()]) + 10).ToString();
                }
                else
                {
                    data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), 10.ToString());
                }
                data.gold -= x;
                data.SaveWithOutLoadingScene();
            }
            else if (shootermanager.rWeapon.ammoID == 13)
            {
                if (data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
                {
                    data.playerstats[shootermanager.rWeapon.ammoID.ToString()] = (int.Parse(data.playerstats[shootermanager.rWeapon.ammoID.ToString()]) + 60).ToString();
                }
                else
                {
                    data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), 60.ToString());
                }
                data.gold -= x;
                data.SaveWithOutLoadingScene();
            }
            else if (shootermanager.rWeapon.ammoID == 18)
            {
                if (data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
                {
                    data.playerstats[shootermanager.rWeapon.ammoID.ToString()] = (int.Parse(data.playerstats[shootermanager.rWeapon.ammoID.ToString()]) + 2).ToString();
                }
                else
                {
                    data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), 2.ToString());
                }
                data.gold -= x;
                data.SaveWithOutLoadingScene();
            }
            else
            {
                print("Invalid Item");
            }
        }
        else
        {
            // The message goes into the first child of the Canvas's sixth child; the next line
            // makes that child visible.
            GameObject.Find("Canvas").transform.GetChild(5).GetChild(0).GetComponent<Text>().text = "Insufficient Funds";
            GameObject.Find("Canvas").transform.GetChild(5).gameObject.SetActive(true);
        }
        // These two steps run after both a purchase and a refusal.
        AmmoHandler.dontaddammo = false;
        shootermanager.ReloadWeapon(false);
    }
}
