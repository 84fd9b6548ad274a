/*
 * Shows achievement popups two seconds after a trigger call, first activating the first child of
 * child 1. The player variant shows a random entry. The vehicle variant shows the given index and
 * resets the shared checkpoint count to 14.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsHandler : MonoBehaviour {
    public static int CheckpointNo;
    public GameObject[] PlayerAchievements;
    public GameObject[] VehicleAchievements;
    int rand;
    public void OnTriggerPlayerAchievement()
    {
        // The integer Range excludes its maximum, so with 3 entries rand is 0, 1 or 2.
        rand = UnityEngine.Random.Range(0, PlayerAchievements.Length);
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        StartCoroutine(waitforplayerachievement());
        
    }
    public void OnTriggerVehicleAchievements(int no)
    {
        rand = UnityEngine.Random.Range(0, VehicleAchievements.Length);
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        StartCoroutine(waitforvehicleachievement(no));
    }
    System.Collections.IEnumerator waitforplayerachievement()
    {
        yield return new WaitForSeconds(2f);
        PlayerAchievements[rand].SetActive(true);
    }
    System.Collections.IEnumerator waitforvehicleachievement(int no)
    {
        
        yield return new WaitForSeconds(2f);
        CheckpointNo = 14;
        VehicleAchievements[no].SetActive(true);
    }
}
