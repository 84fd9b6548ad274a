using UnityEngine;

public class HeliSpotLight : MonoBehaviour
{
    GameObject player;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Turns to the player every frame; the player is found once, at start.
        transform.LookAt(player.transform);
    }
}
