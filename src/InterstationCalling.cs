using UnityEngine;

public class InterstationCalling : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Raises the shared flag, and AdmobCalling shows the interstitial once one has loaded.
        AdmobCalling.showinterstitial = true;
       
    }
  
}
