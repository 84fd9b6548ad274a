/*
 * Each frame, once the wanted level is above 4, switches on the helicopter's AI, damage and audio
 * components and activates its second child.
 */
using UnityEngine;

public class PoliceHeliActivator : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (PlayerWantedLevelHandler.wantedlevel > 4)
        {
            GetComponent<PoliceHeliAI>().enabled = true;
            GetComponent<TakeDamageFromPlayer>().enabled = true;
            GetComponent<AudioSource>().enabled = true;
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
