/*
 * A kill challenge paying 50 gold. On enable it picks a target and records the current
 * "peoplekilled" stat. Each frame it compares new kills against the target, then either pays and
 * deactivates itself or shows the remaining count in a sibling Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillingPeopleAchiement : MonoBehaviour
{
    private int killsNeeded;
    private int startcount;
    private PlayfabFacebookAuthExample data;
    void OnEnable()
    {
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        // The integer overload excludes the upper bound, so the target is 10 to 19.
        killsNeeded = Random.Range(10, 20);
        if (data.playerstats.ContainsKey("peoplekilled"))
        {
            startcount = int.Parse(data.playerstats["peoplekilled"]);
        }
        else
        {
            startcount = 0;
        }
    }
    void Update()
    {
        int killed = data.playerstats.ContainsKey("peoplekilled") ? int.Parse(data.playerstats["peoplekilled"]) : 0;
        if ((killed - startcount) >= killsNeeded)
        {
            data.gold += 50;
            data.SaveWithOutLoadingScene();
            // Deactivating stops Update, so the reward is paid once per activation; re-enabling
            // picks a new target.
            this.gameObject.SetActive(false);
        }
        else
        {
            transform.parent.parent.GetChild(0).GetChild(1).gameObject.SetActive(false);
            transform.parent.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
            // With startcount 5, killsNeeded 12 and killed 9, this shows "Kills : 8".
            transform.parent.parent.GetChild(0).GetChild(0).GetComponent<Text>().text= "Kills : " + (startcount+killsNeeded - killed);

        }
    }
}
