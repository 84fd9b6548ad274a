/*
 * Each enable spawns the Reward prefab, if set, half a unit below, rotated (-90, 0, 90), and
 * destroys this object after destoryTime seconds.
 */
using UnityEngine;

public class DestorySelf : MonoBehaviour
{
    public GameObject Reward;
    public float destoryTime=2f;
    private void OnEnable()
    {
        if (Reward)
        {
            Instantiate(Reward, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), Quaternion.Euler(new Vector3(-90, 0, 90)));
        }
        Destroy(gameObject, destoryTime);
    }
}
