using UnityEngine;

public class AIHeliFiring : MonoBehaviour
{

    public float FireRate;
    int steps;
    public GameObject muzzle;
    /// <summary>
    /// Static, so it starts or stops every helicopter at once, and each Start sets it back to true.
    /// </summary>
    public static bool fire;
    RaycastHit hit;
    // Use this for initialization
    void Start()
    {
        steps = 0;
        fire = true;
    }
    void FixedUpdate()
    {
        if (fire == true)
        {
            // Fires on physics steps whose count is a multiple of FireRate. With FireRate 25 and a
            // 0.02 s step, it fires every half second. A FireRate of 0 never fires.
            if (steps % FireRate == 0)
            {
                if (muzzle)
                {
                    muzzle.SetActive(true);
                }
                Vector3 fwd = transform.TransformDirection(Vector3.forward);
                if (Physics.Raycast(transform.position, fwd, out hit, 10f))
                     
                {
                    // Anything within 10 units straight ahead whose root is tagged Player gets a
                    // Damage message worth 5.
                    if (hit.transform.root.tag == "Player")
                    {
                        hit.transform.root.SendMessage("Damage",5, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            steps++;
        }
       
    }
   }
