/*
 * Applies each Damage call to the character controller's health and shows the damage image.
 */
using UnityEngine;

public class AITakeDamage : MonoBehaviour {
    public GameObject damageimage;
    public void Damage(int damage)
    {
        // Health above zero can still go negative: 3 minus 5 gives -2.
        if (GetComponent<Invector.CharacterController.vThirdPersonController>().currentHealth>0)
        {
            GetComponent<Invector.CharacterController.vThirdPersonController>().currentHealth -= damage;
        }
        damageimage.SetActive(true);
    }
}
