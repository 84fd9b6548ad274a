/*
 * Keeps the held weapon's ammo in step with totals stored as strings in the playerstats dictionary
 * of the PlayfabFacebookAuthExample object. wait() loads a stored total into the weapon's reserve
 * and reloads; after that, each Update frame in which the player is shooting writes reserve plus
 * clip back under the weapon's ammo ID and saves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AmmoHandler : MonoBehaviour
{

    private PlayfabFacebookAuthExample data;
    private vShooterManager shootermanager;
    public static bool dontaddammo;
    private bool loading;

    // Use this for initialization
    void Start()
    {
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        
        shootermanager = GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager>();
        // Until this turns true, a frame with a weapon starts wait(), one at a time.
        dontaddammo = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (shootermanager.rWeapon != null) { 
            if(!dontaddammo && data != null && !loading)
            {
                loading = true;
                StartCoroutine(wait());
            }
        }
        if (dontaddammo && shootermanager.shooting)
        {
            if (data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
            {
                data.playerstats.Remove(shootermanager.rWeapon.ammoID.ToString());
            }
            // Stores reserve plus loaded rounds; removing first avoids Dictionary.Add throwing on
            // an existing key.
            data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), (shootermanager.WeaponAmmo().count + shootermanager.rWeapon.ammoCount).ToString());
            data.SaveWithOutLoadingScene();
        }
    }
    void OnDisable()
    {
        // Deactivation stops wait(), so the next enabled frame with a weapon starts it again.
        loading = false;
    }
    IEnumerator wait()
    {
        
        yield return new WaitForSeconds(1f);
        // Cleared before the weapon check, so if the weapon is gone by now a later frame retries.
        loading = false;
        if (shootermanager.rWeapon)
        {
            int ammoLeft = 0;
            // Build index 5 skips playerstats and uses a fixed 10000-round reserve.
            if (SceneManager.GetActiveScene().buildIndex != 5)
            {
                if (!data.playerstats.ContainsKey(shootermanager.rWeapon.ammoID.ToString()))
                {
                    // A weapon with no entry is seeded with one clip, which makes ammoLeft 0.
                    data.playerstats.Add(shootermanager.rWeapon.ammoID.ToString(), shootermanager.rWeapon.clipSize.ToString());
                }
                 // E.g. stored 50, clipSize 10: ammoLeft 40, and with 3 rounds loaded the reserve
                 // becomes 47.
                 ammoLeft = (int.Parse(data.playerstats[shootermanager.rWeapon.ammoID.ToString()]) - shootermanager.rWeapon.clipSize);
            }
            else
            {
                ammoLeft = 10000;
            }
            if (ammoLeft > 0)
            {
                // ReloadWeapon below fills the clip from this, which leaves ammoLeft in reserve.
                shootermanager.WeaponAmmo().count = ammoLeft + shootermanager.rWeapon.clipSize - shootermanager.rWeapon.ammoCount;

            }
            else
            {
                

                shootermanager.WeaponAmmo().count = 0;

            }

            shootermanager.ReloadWeapon(false);
            // Stops further wait() runs and enables the per-frame saving in Update.
            dontaddammo = true;
        }
        
    }
}
