/*
 * Moves a boss left and right in half-unit steps within a band of each 16-unit span of x, and
 * fires volleys of three projectiles at points around the player. Start gives it a random
 * horizontal velocity and launches two endless coroutines. One repeatedly runs ChangeDirections,
 * which steps with MoveAquamentus and reverses with flipVelocity; the other spawns and moves
 * projectiles. enemyMovementUtilities.changingDirection is shared with the stepping code and cuts
 * a step short when it turns true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class aquamentusMovement : MonoBehaviour
{
    public float speed = 0.5f;
    public GameObject projectile;
    public GameObject player;
    public Animator animator;

    Rigidbody rb;

    Movement movement;

    enemyMovementUtilities enemyMoves;

    float deltaTime;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();
        enemyMoves = GetComponent<enemyMovementUtilities>();
        player = GameObject.FindWithTag("Player");
        animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        movement.setRandomHorizontalVelocity(speed);
        enemyMoves.changingDirection = false;
        StartCoroutine(AquamentusMovement());
        StartCoroutine(ShootProjectiles());
    }

    private void Update()
    {
        // The oddFrame parameter alternates between true and false on every frame.
        if (Time.frameCount % 2 == 0)
        {
            animator.SetBool("oddFrame", false);
        }
        else
        {
            animator.SetBool("oddFrame", true);
        }
    }

    IEnumerator ShootProjectiles()
    {
        while(true)
        {
            // Each cycle waits 2 s, fires ten volleys 2 s apart, then waits 2 s more: 2 + 10 × 2 +
            // 2 = 24 s per cycle.
            yield return new WaitForSeconds(2.0f);
            

            for(int i=0; i<10; i++)
            {
                // Shots spawn 0.5 left of the boss at heights +0.85, +0.25 and -0.35.
                GameObject above = Instantiate(projectile, new Vector3(transform.position.x - 0.50f, transform.position.y + 0.85f), Quaternion.identity);
                GameObject straight = Instantiate(projectile, new Vector3(transform.position.x - 0.50f, transform.position.y + 0.25f), Quaternion.identity);
                GameObject below = Instantiate(projectile, new Vector3(transform.position.x - 0.50f, transform.position.y - 0.35f), Quaternion.identity);

                // Instantiate as children of the parent to avoid desynchronization
                if(transform.parent!=null)
                {
                    above.transform.SetParent(transform.parent);
                    straight.transform.SetParent(transform.parent);
                    below.transform.SetParent(transform.parent);
                }

                StartCoroutine(AboveProjectileMovement(above));
                StartCoroutine(StraightProjectileMovement(straight));
                StartCoroutine(BelowProjectileMovement(below));

                yield return new WaitForSeconds(2.0f);

                // Each volley is destroyed after 2 s, the same length as the tween that moves it.
                Destroy(above);
                Destroy(straight);
                Destroy(below);
            }

            yield return new WaitForSeconds(2.0f);
        }
    }

    IEnumerator AboveProjectileMovement(GameObject projectile)
    {
        // The target is taken once at launch, 3 units above the player, so the shot does not
        // follow the player's later movement.
        Vector3 finalPosition = player.transform.position + new Vector3(0.0f, 3.0f);

        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(projectile.transform, projectile.transform.position, finalPosition, 2.0f));
    }

    IEnumerator StraightProjectileMovement(GameObject projectile)
    {
        Vector3 finalPosition = player.transform.position;

        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(projectile.transform, projectile.transform.position, finalPosition, 2.0f));
    }

    IEnumerator BelowProjectileMovement(GameObject projectile)
    {
        Vector3 finalPosition = player.transform.position + new Vector3(0.0f, -3.0f);

        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(projectile.transform, projectile.transform.position, finalPosition, 2.0f));
    }

    IEnumerator AquamentusMovement()
    {
        while(true)
        {
            enemyMoves.changingDirection = false;

            // Random.Range on ints excludes the upper bound, so each pass takes 1 to 7 half-unit
            // steps.
            int cellsToProgress = Random.Range(1, 8);
            int numCellsProgressed = 0;

            yield return StartCoroutine(ChangeDirections(cellsToProgress, numCellsProgressed));

            yield return null;
        }
    }

    public IEnumerator ChangeDirections(int cellsToProgress, int numCellsProgressed)
    {
        // Steps continue only while x mod 16 lies strictly between 8 and 13. For example, x = 25
        // gives 9 and keeps stepping, while x = 22 gives 6 and stops at once.
        while (transform.position.x % 16.0f > 8.0f && transform.position.x % 16.0f < 13.0f && numCellsProgressed < cellsToProgress)
        {
            yield return StartCoroutine(MoveAquamentus());
            numCellsProgressed++;

            yield return null;
        }

        // The direction flips after every pass, whether the step count ran out or the boss left
        // the band.
        flipVelocity();

        // If the boss is outside the band, it keeps stepping in the new direction until x mod 16
        // is back past that edge.
        if (transform.position.x % 16.0f <= 8.0f)
        {
            while (transform.position.x % 16.0f <= 8.0f)
            {
                yield return StartCoroutine(MoveAquamentus());
            }
        }
        else if (transform.position.x % 16.0f >= 13.0f)
        {
            while (transform.position.x % 16.0f >= 13.0f)
            {
                yield return StartCoroutine(MoveAquamentus());
            }
        }
    }

    IEnumerator MoveAquamentus()
    {
        // A step waits for physics to carry the boss 0.5 units, then snaps x to exactly that value
        // so positions stay on the half-unit grid; the two-argument Vector3 also sets z to 0. If
        // changingDirection turns true partway, the step returns without snapping.
        if (rb.velocity.x < 0)
        {
            float finalX = transform.position.x - 0.5f;
            while (transform.position.x > finalX && !enemyMoves.changingDirection)
            {
                yield return null;
            }

            if (!enemyMoves.changingDirection)
            {
                transform.position = new Vector3(finalX, transform.position.y);
            }
        }
        else if (rb.velocity.x > 0)
        {
            float finalX = transform.position.x + 0.5f;

            while (transform.position.x < finalX && !enemyMoves.changingDirection)
            {
                yield return null;
            }

            if (!enemyMoves.changingDirection)
            {
                transform.position = new Vector3(finalX, transform.position.y);
            }
        }
        else if (rb.velocity.y != 0)
        {
            // With no horizontal velocity, only vertical motion is cleared, and the step ends
            // after one frame without moving.
            rb.velocity = new Vector3(rb.velocity.x, 0.0f);
        }
        yield return null;
    }

    private void flipVelocity()
    {
        // Any velocity that is not rightward, including zero, becomes rightward, so a stopped boss
        // starts moving right.
        if (rb.velocity.x > 0.0f)
        {
            rb.velocity = Vector3.left * speed;
        }
        else
        {
            rb.velocity = Vector3.right * speed;
        }
    }
}
