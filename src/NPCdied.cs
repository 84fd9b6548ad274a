/*
 * Watches an NPC's v_AIController health. It shows the health bar once the NPC is hurt. When
 * health drops below 1, it waits three seconds, records a zombie or person kill through LoadData,
 * lowers the live human count even for zombies, drops the reward and destroys the NPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector;


public class NPCdied : MonoBehaviour
{
    public GameObject Reward;
    public GameObject HealthBar;
    public bool zombie;
    private bool dying;
    LoadData ld = new LoadData();
  

    private void Update()
    {
         
        if(GetComponent<v_AIController>().currentHealth < GetComponent<v_AIController>().maxHealth && HealthBar != null)
        {
            HealthBar.SetActive(true);
            
        }


        // The dying flag keeps Update from starting a second wait() before the NPC is gone.
        if (GetComponent<v_AIController>().currentHealth < 1 && !dying)
        {
            dying = true;
            StartCoroutine(wait());
        }
        

        
        
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3f);
        if (zombie)
        {
            ld.OnAddZombieKills();
        }
        else
        {
            ld.OnAddKills();
        }
        
        AIContoller.manager.currentHumans--;
        if (Reward != null)
        {
            
            // The reward goes at the NPC's x and z, at a fixed height of -0.5 and with a fixed
            // rotation.
            Instantiate(Reward, new Vector3(transform.position.x, -.5f, transform.position.z), Quaternion.Euler(new Vector3(-90, 0, 90)));
        }
        Destroy(this.gameObject);
    }


}
