/*
 * Runs a trap that waits until a ray cast left, right, up or down from its position hits the
 * player, then charges that way at chaseSpeed and returns at retractSpeed. Update starts
 * LookForPlayer each frame while occupied is false. A charge sets occupied before its first yield,
 * so no second search starts until the trap has retracted and stopped. The Move helpers do not
 * move the trap; they only wait while the velocity set by LookForPlayer carries it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Movement))]

public class bladeTrapMovement : MonoBehaviour
{
    Rigidbody rb;
    Movement movement;

    float chaseSpeed = 6.0f;
    float retractSpeed = 2.0f;

    /// <summary>
    /// True from the moment a charge starts until the trap has retracted and its velocity is
    /// zeroed.
    /// </summary>
    bool occupied;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();

        occupied = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!occupied)
        {
            StartCoroutine(LookForPlayer());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Wall contact only writes a log entry and does not change the motion.
        if (other.gameObject.CompareTag("wall"))
        {
            Debug.Log("Hit a wall");
        }
    }

    IEnumerator LookForPlayer()
    {
        RaycastHit hit;
        // Left
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector2.left), out hit))
        {
            // No distance limit is given, so the ray reaches the first collider in its path. Only
            // a player as that first hit starts a charge, so anything in between hides the player.
            if (hit.collider.gameObject.CompareTag("Player"))
            {
                occupied = true;

                rb.velocity = Vector2.left * chaseSpeed;
                // Charge and retract each cover up to 5 units, so at speeds of 6 and 2 the return
                // takes about three times as long as the charge.
                yield return StartCoroutine(MoveBladeTrapHorizontally());

                rb.velocity = Vector2.right * retractSpeed;
                yield return StartCoroutine(MoveBladeTrapHorizontally());

                rb.velocity = Vector2.zero;

                occupied = false;
            }
        }

        // Right
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector2.right), out hit))
        {
            // The four directions are checked in turn within one call, each with a fresh ray.
            // After one charge finishes, a player now in a later direction can start another
            // before the coroutine ends.
            if (hit.collider.gameObject.CompareTag("Player"))
            {
                occupied = true;

                rb.velocity = Vector2.right * chaseSpeed;
                yield return StartCoroutine(MoveBladeTrapHorizontally());

                rb.velocity = Vector2.left * retractSpeed;
                yield return StartCoroutine(MoveBladeTrapHorizontally());

                rb.velocity = Vector2.zero;

                occupied = false;
            }
        }

        // Up
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector2.up), out hit))
        {
            if (hit.collider.gameObject.CompareTag("Player"))
            {
                occupied = true;

                rb.velocity = Vector2.up * chaseSpeed;
                yield return StartCoroutine(MoveBladeTrapVertically());

                rb.velocity = Vector2.down * retractSpeed;
                yield return StartCoroutine(MoveBladeTrapVertically());

                rb.velocity = Vector2.zero;

                occupied = false;
            }
        }

        // Down
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector2.down), out hit))
        {
            if (hit.collider.gameObject.CompareTag("Player"))
            {
                occupied = true;

                rb.velocity = Vector2.down * chaseSpeed;
                yield return StartCoroutine(MoveBladeTrapVertically());

                rb.velocity = Vector2.up * retractSpeed;
                yield return StartCoroutine(MoveBladeTrapVertically());

                rb.velocity = Vector2.zero;

                occupied = false;
            }
        }
    }

    /// <summary>
    /// The trap is moved by the velocity set before the call; this only waits until 5 units have
    /// been covered, or until something solid stops the trap. A zero x velocity takes the rightward
    /// branch.
    /// </summary>
    IEnumerator MoveBladeTrapHorizontally()
    {
        if (rb.velocity.x < 0)
        {
            float finalX = transform.position.x - 5.0f;
            while (transform.position.x > finalX && rb.velocity.x < 0)
            {
                yield return null;
            }
        }
        else
        {
            float finalX = transform.position.x + 5.0f;

            while (transform.position.x < finalX && rb.velocity.x > 0)
            {
                yield return null;
            }
        }

        movement.resetGameObjectPosition(transform.position);

        yield return null;
    }

    /// <summary>
    /// Works like the horizontal helper but over 2.5 units. The wait ends at that distance, or once
    /// the y velocity no longer points the way it started, for example when a collision stops the
    /// trap.
    /// </summary>
    IEnumerator MoveBladeTrapVertically()
    {
        if (rb.velocity.y < 0)
        {
            float finalY = transform.position.y - 2.5f;
            while (transform.position.y > finalY && rb.velocity.y < 0)
            {
                yield return null;
            }
        }
        else
        {
            float finalY = transform.position.y + 2.5f;
            while (transform.position.y < finalY && rb.velocity.y > 0)
            {
                yield return null;
            }
        }

        movement.resetGameObjectPosition(transform.position);

        yield return null;
    }
}
