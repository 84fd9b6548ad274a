/*
 * When enabled, keeps this object active only while the Player's root object is tagged Tank.
 */
using UnityEngine;

public class TankShootBtnActivator : MonoBehaviour
{

    public GameObject Player;

    private void OnEnable()
    {
        if (Player.transform.root.tag == "Tank")
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
