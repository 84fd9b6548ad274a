/*
 * Removes this police unit at spawn, and decrements the manager's human count, unless the player
 * is wanted.
 */
using UnityEngine;

public class PoliceHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if(PlayerWantedLevelHandler.wantedlevel < 1)
        {
            AIContoller.manager.currentHumans--;
            Destroy(gameObject);
        }
    }
}
