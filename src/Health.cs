/*
 * Tracks hit points; each ReduceHealth subtracts damage, and the first time HP drops to zero or
 * below, Die spawns the optional effect and destroys the object.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public int HP = 100;
    private bool dead = false;
    public GameObject destroyEffect;
    
    public void ReduceHealth(int damage)
    {
        HP -= damage;

        if (HP <= 0 && dead == false)
        {
            Die();
        }
    }

    private void Die()
    {
        dead = true;

        if (destroyEffect)
        {
            Instantiate(destroyEffect, transform.position, transform.rotation);
        }

        Destroy(gameObject);
    }

}
