/*
 * Handles enemy hits and death. A trigger with a weapon or laser costs one health point unless the
 * enemy is already stunned, and starts a one-second stun when the animator has a 'stunned'
 * parameter. Update watches HasHealth; once health is at or below zero, it drops any pickups,
 * plays the death sound and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(HasHealth))]
public class enemyDamage : MonoBehaviour
{
    HasHealth hasHealth;
    
    Animator animator;

    bool stunned;

    void Start()
    {
        hasHealth = GetComponent<HasHealth>();

        animator = GetComponent<Animator>();

        // Only Player-tagged objects reset the flag here. The parameter list is searched first, so
        // SetBool is called only on an animator that declares 'stunned'.
        if(animator!=null && gameObject.tag=="Player")
        {
            for (int i = 0; i < animator.parameterCount; i++)
            {
                if (animator.GetParameter(i).name == "stunned")
                {
                    animator.SetBool("stunned", false);
                    Debug.Log(gameObject.name+animator.GetBool("stunned"));
                    break;
                }
            }
        }
    }

    void Update()
    {
        if (hasHealth.GetHealth() <= 0.0f)
        {
            if (GetComponent<PickupDropC>() != null)
            {
                GetComponent<PickupDropC>().dropItem();
            }
            if (GetComponent<PickupDropB>()!=null)
            {
                GetComponent<PickupDropB>().dropItem();
            }

            AudioSource.PlayClipAtPoint(AudioManager.instance.enemy_die_sound_clip, gameObject.transform.position);

            // A deactivated object no longer gets Update calls, so the drops and the sound happen
            // once.
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        GameObject other = coll.gameObject;

        if (other.CompareTag("weapon") || other.CompareTag("laser"))
        {
            // Without an animator that declares 'stunned', stunned never becomes true, so every
            // hit costs health.
            if (!stunned)
            {
                AudioSource.PlayClipAtPoint(AudioManager.instance.enemy_damage_sound_clip, gameObject.transform.position);

                hasHealth.AlterHealth(-1.0f);
            }

            if(animator!=null)
            {
                for (int i = 0; i < animator.parameterCount; i++)
                {
                    if (animator.GetParameter(i).name == "stunned" && !stunned)
                    {
                        animator.SetBool("stunned", true);
                        stunned = true;
                        StartCoroutine(StunAnimation(coll));
                        break;
                    }
                }
            }
        }
    }

    IEnumerator StunAnimation(Collider coll)
    {
        // These two enemy types only wait a second, with no knockback; all others are pushed away
        // from the hit point.
        if (GetComponent<aquamentusMovement>() != null || GetComponent<wallmasterMovement>() != null)
        {
            yield return new WaitForSeconds(1.0f);
            animator.SetBool("stunned", false);
            stunned = false;
        }
        else
        {
            yield return StartCoroutine(HitStunEffect(coll.ClosestPoint(transform.position)));
        }
    }

    IEnumerator HitStunEffect(Vector3 collisionPt)
    {
        // The loop body runs only once, because stunned is cleared at its end.
        while (stunned)
        {
            CoroutineUtilities.Knockback(collisionPt, transform);

            yield return new WaitForSeconds(1.0f);
            animator.SetBool("stunned", false);

            stunned = false;
        }
    }
}
