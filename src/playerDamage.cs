/*
 * Applies enemy hits to the player. A trigger with an enemy-tagged collider, when the player is
 * not stunned and god mode is off, subtracts that collider's dealsDamage amount, freezes the
 * player and runs a knockback stun. Control returns after 0.1 s and the stun clears about 1.1 s
 * after the hit. Update reloads the current scene once health is zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(HasHealth))]
public class playerDamage : MonoBehaviour
{
    Rigidbody rb;
    HasHealth hasHealth;
    ArrowKeyMovement controls;
    Animator animator;

    /// <summary>
    /// Because it is static, every playerDamage instance shares this one flag, and new hits are
    /// ignored while it is set.
    /// </summary>
    public static bool stunned;

    public wallmasterMovement wallmaster;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        hasHealth = GetComponent<HasHealth>();

        controls = GetComponent<ArrowKeyMovement>();

        animator = GetComponent<Animator>();

        stunned = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (hasHealth.GetHealth() <= 0.0f)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        GameObject other = coll.gameObject;
        if (stunned) return;

        if (other.CompareTag("enemy") && !Cheat.godMode)
        {
            Debug.Log("Starting stun");
            StartCoroutine(HitByEnemy(coll));
        }
    }

    IEnumerator HitByEnemy(Collider coll)
    {
        // Colliders without dealsDamage still stun and knock back the player but cost no health.
        if (coll.gameObject.GetComponent<dealsDamage>())
        {
            hasHealth.AlterHealth(coll.gameObject.GetComponent<dealsDamage>().damageToDeal * -1.0f);
        }
        // Disabling ArrowKeyMovement stops its per-frame velocity updates, so input does not
        // overwrite the zeroed velocity and the knockback.
        controls.enabled = false;

        stunned = true;

        rb.velocity = Vector2.zero;
        animator.SetBool("stunned", true);

        Vector3 collisionPt = coll.ClosestPoint(transform.position);

        yield return StartCoroutine(HitStunEffect(collisionPt));
    }

    IEnumerator HitStunEffect(Vector3 collisionPt)
    {
        // Wait a frame if godmode is on
        if (Cheat.godMode)
        {
            yield return null;
        }

        while (stunned)
        {
            Debug.Log("Damaged!");

            CoroutineUtilities.Knockback(collisionPt, transform);

            yield return new WaitForSeconds(0.1f);

            // Re-enable controls
            controls.enabled = true;

            // Control is already back at this point, but new hits stay blocked for this further
            // second plus a frame, until stunned is cleared.
            yield return new WaitForSeconds(1.0f);

            // End knockback
            animator.SetBool("stunned", false);

            
            yield return null;

            Debug.Log("reset color");

            GetComponent<SpriteRenderer>().color = Color.white;
            
            stunned = false;

            // Called before the player can move again
            yield return null;
        }
    }
}
