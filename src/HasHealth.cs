/*
 * Holds a float health value that other scripts read, set or change by a signed delta.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HasHealth : MonoBehaviour
{
    private float hitFrame;

    public float health = 3.0f;

    public float playerMaxHealth = 3.0f;

    void Start()
    {
        
    }

    public void AlterHealth(float delta)
    {
        health += delta;

        // Only Player-tagged objects are capped at playerMaxHealth. There is no lower bound, so a
        // -1 change at 0.5 leaves -0.5.
        if (this.gameObject.CompareTag("Player") && health > playerMaxHealth)
        {
            health = playerMaxHealth;
        }

        hitFrame = Time.frameCount / Time.time;
    }

    public float GetHealth()
    {
        return health;
    }

    public void SetHealth(float _health)
    {
        health = _health;
    }


    IEnumerator Invincibility(float delta)
    {
        Debug.Log(delta);
        yield return null;
    }
   
}
