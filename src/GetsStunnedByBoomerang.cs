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
            // The stun only zeroes velocity. The wait that follows restores nothing, so the enemy
            // stays still until its movement script sets a new velocity.
            StartCoroutine(this.stunEnemy(this.gameObject.GetComponent<Movement>()));
        }
    }

    private IEnumerator stunEnemy(Movement enemy)
    {
        enemy.setVelocity(new Vector2(0f, 0f), 0f);
        
        yield return new WaitForSeconds(this.stunDuration);
    }
}
