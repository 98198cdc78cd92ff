using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetsStunnedByBoomerang : MonoBehaviour
{
    [SerializeField] private float stunDuration = 1.5f;

    private void OnTriggerEnter(Collider other)
    {
        //this stops the enemy when it's hit by the boomerang
        if (other.gameObject.CompareTag("boomerang"))
        {
            // The stun holds the enemy still for stunDuration, then gives back its velocity.
            StartCoroutine(this.stunEnemy(this.gameObject.GetComponent<Movement>()));
        }
    }

    private IEnumerator stunEnemy(Movement enemy)
    {
        Rigidbody rb = this.GetComponent<Rigidbody>();
        Vector3 velocity = rb.velocity;
        float stunEnd = Time.time + this.stunDuration;

        // The velocity is zeroed every frame, so a movement script that sets one meanwhile can't
        // move the enemy; the last one it set is kept for when the stun ends.
        while (Time.time < stunEnd)
        {
            if (rb.velocity != Vector3.zero)
            {
                velocity = rb.velocity;
            }
            enemy.setVelocity(new Vector2(0f, 0f), 0f);
            yield return null;
        }

        rb.velocity = velocity;
    }
}
