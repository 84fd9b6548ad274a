/*
 * Counts down a radial cooldown while coolingDown, showing whole seconds left. Once the fill drops
 * below 0.01, it hides its grandparent and shows GameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public GameObject GameOver;
    public Image cooldown;
    public Text value;
    public bool coolingDown;
    public float waitTime;
    float timeLeft;


    void Start()
    {
        timeLeft = waitTime;
    }

    void Update()
    {
        if (coolingDown)
        {
            // The fill drains 1/waitTime per second; with waitTime 20 it loses 0.05 per second and
            // empties in about 20 s.
            cooldown.fillAmount -= 1 / waitTime * Time.deltaTime;
            timeLeft -= Time.deltaTime;
            // The cast truncates, so 4.7 seconds shows as "4".
            value.text = string.Empty + (int)timeLeft;
        }
        if (cooldown.fillAmount < 0.01)
        {
            transform.parent.parent.gameObject.SetActive(false);
            GameOver.SetActive(true);            
        }
    }
}
