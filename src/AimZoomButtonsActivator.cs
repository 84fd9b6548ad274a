using UnityEngine;
using UnityEngine.UI;

public class AimZoomButtonsActivator : MonoBehaviour {

    public Button aim;
    public Button buybullets;

    void Update()
    {

        // The aim button follows whether a ranged weapon is equipped. The buy button shows only
        // when that weapon has no ammo, and hides without one.
        if (GetComponent<vShooterManager>().rWeapon)
        {
            aim.gameObject.SetActive(true);
           
            if(GetComponent<vShooterManager>().rWeapon.ammoCount<1)
            {
                buybullets.gameObject.SetActive(true);
            }
            else
            {
                buybullets.gameObject.SetActive(false);
            }

        }
        else
        {
            aim.gameObject.SetActive(false);
            buybullets.gameObject.SetActive(false);
        }
    }
}
