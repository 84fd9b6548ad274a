/*
 * Shows a profile panel filled from the auth component's cached player data, and pauses the game
 * while the panel is open. OnEnable sets timeScale to 0 and hands this panel's image to the auth
 * component. It then copies the id, name and any stats present into the text fields. The next
 * Update asks the auth component to load profilepic.png, once per enable. OnDisable restores
 * timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileViewer : MonoBehaviour
{
    PlayfabFacebookAuthExample data;
    public Image profile_view_img;
    public Text id, name, kills, zombies, destroyedcars, mission;
    bool loadimage = false;
    private void OnEnable()
    {
        loadimage = true;
        Time.timeScale = 0;
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        // Must be assigned before the image load in Update, so the picture lands in this panel's
        // image.
        data.profile_view_img = profile_view_img;
        id.text = data.pfid.ToString();
        name.text = data.fbName.ToString();        
        // A missing stat key leaves its text field with whatever it showed before.
        if (data.playerstats.ContainsKey("peoplekilled"))
        {
            kills.text = data.playerstats["peoplekilled"].ToString();
        }
        if (data.playerstats.ContainsKey("carsdestroyed"))
        {
            destroyedcars.text = data.playerstats["carsdestroyed"].ToString();
        }
        if (data.playerstats.ContainsKey("highlevel"))
        {
            mission.text = data.playerstats["highlevel"].ToString();
        }
        if (data.playerstats.ContainsKey("zombieskilled"))
        {
            zombies.text = data.playerstats["zombieskilled"].ToString();
        }
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update ()
    {
        // Update still runs at timeScale 0, so the deferred load happens while the game is paused.
        if (loadimage)
        {
            data.LoadImageFromFileProfileView("profilepic.png");
            loadimage = false;
        }
    }
}
