/*
 * Outside levels 0 and 9, or with the level system off, enabling this re-enables the player's
 * random placement and destroys it; it also self-destructs once the player gets a parent.
 */
using Invector.CharacterController;
using UnityEngine;

public class CarArrowHandler : MonoBehaviour
{
    public GameObject Player;
    private void OnEnable()
    {
        if ((MissionSystemHandler.currentlevel != 0 && MissionSystemHandler.currentlevel != 9) || !MissionSystemHandler.levelsystem)
        {
            Player.GetComponent<PlayerRandomPosition>().enabled = true;
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Player.transform.parent != null)
        {
            Destroy(gameObject);
        }
    }
}
