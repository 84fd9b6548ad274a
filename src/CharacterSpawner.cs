/*
 * Spawns a random prefab from characters at this object's position when the Player-tagged object
 * comes within clearDistance, and destroys it once the player is beyond 1.5 times that distance,
 * so spawning happens again on return. In build index 5 it also spawns every time seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterSpawner : MonoBehaviour
{
    public GameObject[] characters;
    public float time,clearDistance;
    private bool created;
    GameObject newCharacter;

    // Use this for initialization
    void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            InvokeRepeating("Spawn", time, time);
        }
    }

    // Update is called once per frame
    void Update()
    {
        {
            if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < clearDistance && !created)
            {
                Spawn();
                created = true;
            }

            // With clearDistance 20, a spawn happens under 20 and removal past 30; between 20 and
            // 30 nothing changes.
            if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) > clearDistance * 1.5f)
            {
                Destroy(newCharacter);
                created = false;
            }
        }
    }

    void Spawn()
    {
        int rand = Random.Range(0, characters.Length);

        newCharacter = Instantiate(characters[rand]);

        newCharacter.transform.position = transform.position;
    }
}
