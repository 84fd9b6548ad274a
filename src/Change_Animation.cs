using UnityEngine;

public class Change_Animation : MonoBehaviour
{
    private float nextDanceTime;
    private Animator anim;
    public float idleTime = 0.1f;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        // The first dance can start only after idleTime has passed.
        nextDanceTime = Time.time + idleTime;
    }

    void Update()
    {
        // Dance starts when no key was pressed this frame and forward input is at most 0.1,
        // rechecked every idleTime seconds.
        if (!Input.anyKeyDown && anim.GetFloat("InputVertical") <= 0.1f && Time.time > nextDanceTime)
        {
            anim.SetBool("Dance", true);
            nextDanceTime = Time.time + idleTime;
        }
        if (Input.anyKeyDown)
        {
            // Dance is cleared only while that named state is actually playing.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Wave Hip Hop Dance"))
            {
                anim.SetBool("Dance", false);
            }
        }
    }
}
