/*
 * Drives a mode-select menu. Arrow buttons cycle which one of the btns objects is active. Scene
 * buttons either load a scene in this build or, on Android, launch another installed app by
 * package id and fall back to that app's store page. OnSelectMode only sets the static
 * MissionSystemHandler.levelsystem flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ModesButtonHandler : MonoBehaviour {
    PlayfabFacebookAuthExample data;
    public string bundleId;
    public GameObject[] btns;
    public GameObject internetrequired;

    int shown = 0;
  

    private void OnEnable()
    {
        // Restores normal time flow whatever it was when the menu opened, and resets the index to
        // 0.
        Time.timeScale = 1;
        shown = 0;
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
       

      
    }
    

   
    public void OnClickArrowRight()
    {
        
        shown += 1;
        // Wraps at 2 whatever the length of btns; Changebtn takes shown modulo that length.
        if (shown > 2)
        {
            shown = 0;
            
        }

        Changebtn();
        
        
        
    }

    /// <summary>
    /// Mirror of OnClickArrowRight: stepping left from 0 wraps to 2.
    /// </summary>
    public void OnClickArrowLeft()
    {
        shown -= 1;
        if (shown < 0)
        {
            shown = 2;
          
        }

        Changebtn();

        
       
    }

    void Changebtn()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // With fewer than three buttons the modulo wraps the index; for example, with two
            // buttons, shown 2 activates btns[0].
            if (i == shown % btns.Length)
            {

                btns[i].SetActive(true);
            }
            else
            {
               
                btns[i].SetActive(false);
            }
        }
    }

    public void OnSelectMode(bool usemissions)
    {

        MissionSystemHandler.levelsystem = usemissions;
    }

    public void OnLoadScene(int no)
    {

        // Values 1 and 2 act this way only from build index 1. Each loads its named scene when the
        // running app's identifier matches and otherwise launches the other app. From any other
        // scene, or for any other value, no is an offset from the active build index; for example,
        // from 3 with no -1 it loads 2.
        if (no == 2)
        {

            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                if (Application.identifier == "com.lorvedor.gangsofvegasfantasycity")
                {
                    SceneManager.LoadScene("Fantasy City");
                }
                else
                {
                    bundleId = "com.lorvedor.gangsofvegasfantasycity";
                    OnSelectStoryMode();
                 
                }

                return;
            }

        }

        if (no == 1)
        {

            if (SceneManager.GetActiveScene().buildIndex == 1)
            {

                if (Application.identifier == "com.lorvedor.gangsofvegasmaincity")
                {
                    SceneManager.LoadScene("Main City");
                }
                else
                {
                    bundleId = "com.lorvedor.gangsofvegasmaincity";

                    OnSelectStoryMode();
                  
                }

                return;
            }

        }


        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + no);
    }


    public void OnSelectStoryMode()
    {


        bool fail = false;
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            // getLaunchIntentForPackage returns null when the package is not installed. A thrown
            // error also leaves launchIntent null, so both cases open the store page.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);

        }
        catch (System.Exception)
        {
            fail = true;
        }


        if (launchIntent == null)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleId);


        }
        else
        {
            ca.Call("startActivity", launchIntent);
        }

        // Releases the Java references made above; the intent exists only when a launch happened.
        up.Dispose();
        ca.Dispose();
        packageManager.Dispose();
        if (launchIntent != null)
        {
            launchIntent.Dispose();
        }

    }



}
