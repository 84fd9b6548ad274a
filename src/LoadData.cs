/*
 * Binds a UI screen to the shared PlayfabFacebookAuthExample object found in the scene. On enable
 * it hands that object this screen's UI references, copies the player id, name and level out of
 * it, and loads the profile picture. Button handlers either forward to that object or fill the
 * attached vItemManager from its store and owned-item tables. The gold and kill counters change
 * the shared object, call its online update only when data.internet is set, and save locally
 * either way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector;
using Invector.ItemManager;
using Facebook.Unity;
using UnityEngine.SceneManagement;




public class LoadData : MonoBehaviour
{

    /// <summary>
    /// Shared player state. It is set in OnEnable and looked up again by OnAddGold and the stat
    /// counters, so those counters work even on an instance whose OnEnable never ran.
    /// </summary>
    PlayfabFacebookAuthExample data;
    public Text id;
    public Text name;
    public Text gold;
    public GameObject leaderboadparent;
    public GameObject friendslistparent;
    public GameObject buyerror;
    public GameObject loginbutton;
    public Image profile_img;
    /// <summary>
    /// Static so any code can ask this screen to reload the profile picture from file; Update
    /// clears it after one reload.
    /// </summary>
    public static bool loadimage;





    void OnEnable()
    {
        // Takes the first instance found and passes this screen's objects to it, so that object's
        // own methods can use them.
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        data.LeaderBoardParent = leaderboadparent;
        data.FriendProfileParent = friendslistparent;
        data.profile_img = profile_img;
        data.BuyError = buyerror;


        // The stored level is a string; int.Parse throws if it is not a whole number, and that
        // stops the rest of OnEnable.
        if (data.playerstats.ContainsKey("highlevel"))
        {
            MissionSystemHandler.currentlevel = int.Parse(data.playerstats["highlevel"]);
           
        }
        id.text = data.pfid.ToString();
        name.text = data.fbName.ToString();


        if (PlayfabFacebookAuthExample.fbloggedin)
        {
            if (loginbutton != null)
            {
                
                loginbutton.SetActive(false);
            }
           
        }
        // Offline, the picture comes from the cached profilepic.png file. Online, the Graph API
        // request passes its result to data.GetFacebookPic.
        if (!data.internet)
        {
            
            data.LoadImageFromFile("profilepic.png");
            Debug.Log("<color=red>Connection Not Found</color>");

        }
        else
        {
            FB.API("https://graph.facebook.com/" + data.fbid + "/picture?type=large", HttpMethod.GET, data.GetFacebookPic);
            Debug.Log("<color=green>Connection Found</color>");
        }
        


    }

    void Update()
    {
        // Refreshed every frame so gold changes made anywhere show up without an event.
        gold.text = data.gold.ToString();
        if (loadimage)
        {
            data.LoadImageFromFile("profilepic.png");
            loadimage = false;
           
               
            
        }
    }

    public void OnClickLeaderBoard(string name)
    {
        data.OnClickLeaderBoard(name);
    }

    public void OnClickShare()
    {
        data.FacebookShare();
    }

    public void OnClickInvite()
    {
        data.OnClickAppInvite();
    }

    public void OnClickRequest()
    {
        data.OnClickAppRequest();
    }

    /// <summary>
    /// Store items the player does not own are added if the inventory lacks them. Owned weapons get
    /// their matching ammo instead, with the amount read from playerstats under the ammo id.
    /// </summary>
    public void OnClickStore()
    {

        // The manager must be on this same GameObject; without it the method does nothing.
        vItemManager itemManager = GetComponent<vItemManager>();
        if (itemManager != null)
        {
            foreach (KeyValuePair<string, string> entry in data.storeitems)
            {
                ItemReference item = new ItemReference(int.Parse(entry.Key));

                // Store ids are the keys of storeitems, but owned ids are searched among the
                // values of playeritems.
                if (!data.playeritems.ContainsValue(item.id.ToString()))
                {
                    if (!itemManager.ContainItem(item.id))
                    {

                        itemManager.AddItem(item, false);
                    }
                }
                else if (data.playeritems.ContainsValue(item.id.ToString()))
                {
                    

                    // Ids 28, 29 and 30, and any id not listed, add nothing. Each other listed
                    // weapon maps to one ammo id; for example, owned item 10 gives item 14 with
                    // the amount stored in playerstats["14"].
                    switch (item.id)
                    {
                        case 28:
                            break;
                        case 29:
                            break;
                        case 30:
                            break;
                        case 10:
                            ItemReference ammo = new ItemReference(14);
                            // With no stat under the ammo id, the ammo keeps the amount it was
                            // constructed with.
                            if (data.playerstats.ContainsKey(ammo.id.ToString()))
                            {
                                ammo.amount = int.Parse(data.playerstats[ammo.id.ToString()]);

                            }
                            itemManager.AddItem(ammo, false);

                            break;
                        case 16:
                            ItemReference rockets = new ItemReference(18);
                            if (data.playerstats.ContainsKey(rockets.id.ToString()))
                            {
                                rockets.amount = int.Parse(data.playerstats[rockets.id.ToString()]);

                            }
                            itemManager.AddItem(rockets, false);
                            break;
                        case 12:
                            ItemReference shotgun = new ItemReference(17);
                            if (data.playerstats.ContainsKey(shotgun.id.ToString()))
                            {
                                shotgun.amount = int.Parse(data.playerstats[shotgun.id.ToString()]);

                            }
                            itemManager.AddItem(shotgun, false);
                            break;
                        case 15:
                            ItemReference sniper = new ItemReference(19);
                            if (data.playerstats.ContainsKey(sniper.id.ToString()))
                            {
                                sniper.amount = int.Parse(data.playerstats[sniper.id.ToString()]);

                            }
                            itemManager.AddItem(sniper, false);
                            break;
                        case 11:
                            ItemReference smg = new ItemReference(13);
                            if (data.playerstats.ContainsKey(smg.id.ToString()))
                            {
                                smg.amount = int.Parse(data.playerstats[smg.id.ToString()]);

                            }
                            itemManager.AddItem(smg, false);
                            break;
                    }

                }

            }
        }
    }

    /// <summary>
    /// Adds item 10 alone and does not check whether the inventory already holds it.
    /// </summary>
    public void OnClickTutorailStore()
    {
        vItemManager itemManager = GetComponent<vItemManager>();
        if (itemManager != null)
        {
            ItemReference item = new ItemReference(10);




            itemManager.AddItem(item, false);


        }
    }

    public void OnClickEquip()
    {
        vItemManager itemManager = GetComponent<vItemManager>();
        if (itemManager != null)
        {
            // Rebuilds the inventory from the owned items and skips ids the manager already
            // reports as contained; int.Parse throws on a value that is not a number.
            foreach (KeyValuePair<string, string> entry in data.playeritems)
            {
                ItemReference item = new ItemReference(int.Parse(entry.Value));
               
                if (!itemManager.ContainItem(item.id))
                {

                    itemManager.AddItem(item, false);
                }
               

            }

        }
    }

    /// <summary>
    /// Destroys every object that carries the tag at the moment of the call.
    /// </summary>
    public void DestroyGameObjects(string tag)
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(tag);

        for (var i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
        }
    }

    public void OnAddGold()
    {




       

        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();

        // The integer overload excludes the upper bound, so the reward is 15 to 19.
        int random = UnityEngine.Random.Range(15, 20);
        data.gold += random;

        // The local total always grows. The online currency call happens only with a connection,
        // and the save runs in both cases.
        if (data.internet)
        {
            data.AddInGameCurrency(random);
        }
      

        data.SaveWithOutLoadingScene();




        
       


    }

    public void OnAddKills()
    {
        string stat = "peoplekilled";
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        int number;
        // A missing stat starts from 0; for example, a stored "4" becomes 5 and is written back as
        // "5".
        if (data.playerstats.ContainsKey(stat))
        {


            number = int.Parse(data.playerstats[stat]);

        }
        else
        {
            number = 0;
        }
        number++;
        // Dictionary.Add throws on an existing key, so the old entry is removed first.
        if (data.playerstats.ContainsKey(stat))
        {
            data.playerstats.Remove(stat);
        }
        data.playerstats.Add(stat, number.ToString());
        // Killing people and destroying cars raise the wanted level; zombie kills do not.
        PlayerWantedLevelHandler.wantedlevel++;

        if (data.internet)
        {
            data.OnUpdateStats(stat, number);
        }
      
        data.SaveWithOutLoadingScene();
    }

    /// <summary>
    /// Runs the same count-and-save steps as OnAddKills for the zombie stat, without touching the
    /// wanted level.
    /// </summary>
    public void OnAddZombieKills()
    {
        string stat = "zombieskilled";
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        int number;
        if (data.playerstats.ContainsKey(stat))
        {


            number = int.Parse(data.playerstats[stat]);

        }
        else
        {
            number = 0;
        }
        number++;
        if (data.playerstats.ContainsKey(stat))
        {
            data.playerstats.Remove(stat);
        }
        data.playerstats.Add(stat, number.ToString());

        if (data.internet)
        {
            data.OnUpdateStats(stat, number);
        }
        
        data.SaveWithOutLoadingScene();
    }
    /// <summary>
    /// Runs the same steps for destroyed cars and raises the wanted level the same way OnAddKills
    /// does.
    /// </summary>
    public void OnAddCarDestroyed()
    {
        string stat = "carsdestroyed";
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
        int number;
        if (data.playerstats.ContainsKey(stat))
        {


            number = int.Parse(data.playerstats[stat]);

        }
        else
        {
            number = 0;
        }
        number++;
        if (data.playerstats.ContainsKey(stat))
        {
            data.playerstats.Remove(stat);
        }
        data.playerstats.Add(stat, number.ToString());
        PlayerWantedLevelHandler.wantedlevel++;

        if (data.internet)
        {
            data.OnUpdateStats(stat, number);
        }
       
        data.SaveWithOutLoadingScene();
    }

   

}
