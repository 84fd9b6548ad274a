/*
 * Counts a chain of checkpoint triggers down through the shared CheckpointNo and shows the
 * remaining count in a text under the great-grandparent's first child. Each checkpoint the
 * player's vehicle enters lowers the count, hides itself and activates the next one. The
 * checkpoint with no NextPoint awards 50 gold and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsCheckPoints : MonoBehaviour {
    public GameObject NextPoint;
    PlayfabFacebookAuthExample data;
    // Use this for initialization
    void Start () {
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
    }
	
	// Update is called once per frame
	void Update () {
        if (AchievementsHandler.CheckpointNo > 0)
        {
            // While any checkpoints remain, this runs every frame, hiding child 1 and showing the
            // counter text at child 0.
            transform.parent.parent.parent.GetChild(0).GetChild(1).gameObject.SetActive(false);
            transform.parent.parent.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
            transform.parent.parent.parent.GetChild(0).GetChild(0).GetComponent<Text>().text = "CheckPoints : " + AchievementsHandler.CheckpointNo;
        }
    }
   private void OnTriggerEnter(Collider other)
    {
        
        if (other.tag=="Vehicle" && other.transform.root.GetComponent<AIVehicle>().vehicleStatus== VehicleStatus.Player)
        {
                AchievementsHandler.CheckpointNo--;
            // Once the count drops below 1, the whole counter panel is hidden.
            if (AchievementsHandler.CheckpointNo < 1)
            {
                transform.parent.parent.parent.GetChild(0).gameObject.SetActive(false);
            }
            this.gameObject.SetActive(false);
                if (NextPoint)
                {
                    NextPoint.SetActive(true);
                }
                else
                {
                    data.gold += 50;
                    data.SaveWithOutLoadingScene();
                }
        }
      
    }
}
