/*
 * UI handlers for an in-game menu that equip owned items, destroy tagged objects and restart or
 * quit the scene. OnEnable caches the shared data object, and Update keeps looking up the
 * Player-tagged object until it is found. OnClickEquip turns each entry of data.playeritems into
 * an ItemReference and adds it to the player's vItemManager. It then shows or hides emptytext
 * depending on whether any items exist.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector.ItemManager;
using Invector;
using UnityEngine.UI;

public class InventoryItemsHandler : MonoBehaviour
{
    private PlayfabFacebookAuthExample data;
    public GameObject emptytext;
    void OnEnable()
    {
        data = FindObjectOfType<PlayfabFacebookAuthExample>().GetComponent<PlayfabFacebookAuthExample>();
    }
    private GameObject Player;
    bool playerfound;
    void Update()
    {
        if (!Player)
        {
            Player=GameObject.FindGameObjectWithTag("Player").gameObject;
        }
    }
    public void OnClickEquip()
    {
        // Depends on Update having assigned Player before the button is pressed.
        vItemManager _playerItemManager = Player.GetComponent<vItemManager>();
        if (_playerItemManager)
        {
            Dictionary<string, string> playeritems = data.playeritems;
            if (playeritems.Count > 0)
            {
                emptytext.SetActive(false);
                foreach (KeyValuePair<string, string> entry in playeritems)
                {
                    // The entry's value, not its key, is parsed as the item id.
                    ItemReference iref = new ItemReference(int.Parse(entry.Value));
                    // Skipping ids the player already holds stops repeated clicks from adding
                    // duplicates.
                    if (!_playerItemManager.ContainItem(iref.id))
                    {
                        _playerItemManager.AddItem(iref, false);
                    }
                }
            }
            else
            {
                emptytext.SetActive(true);
            }
        }
    }

    public void DestroyGameObjects(string tag)
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(tag);
        for(int i=0;i<enemies.Length;i++)
        {
            Destroy(enemies[i]);
        }
    }
    public void OnClickChangeWeapon()
    {
        AmmoHandler.dontaddammo = false;
    }
    public void OnClickRestart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        // Resets time scale so the reloaded scene runs at normal speed.
        Time.timeScale = 1;
    }
    public void OnClickQuit()
    {
        // Loads the scene at build index 1.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Time.timeScale = 1;
    }
}
