/*
 * Drives an enemy that walks along one axis and picks a new random direction after a random number
 * of frames. Start gives it a first direction and launches a loop coroutine. Each pass waits for a
 * target frame, then turns only if no wall or water bounce in enemyMovementUtilities set
 * changingDirection meanwhile, and it turns only once the enemy reaches a whole coordinate. Update
 * copies the velocity into the Animator and into facingDirection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Movement))]
[RequireComponent(typeof(enemyMovementUtilities))]
public class goriyaMovement : MonoBehaviour
{

    private Rigidbody rb;
    private Movement movement;
    private enemyMovementUtilities enemyMoves;
    private Transform tf;
    private float targetFrame;
    public Direction facingDirection = Direction.DOWN;
    private Animator animator;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();
        enemyMoves = GetComponent<enemyMovementUtilities>();
        this.animator = this.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        this.tf = GetComponent<Transform>();
        this.targetFrame = 0;
        movement.setRandomVelocity(enemyMoves.GetMovementSpeed());
        StartCoroutine(GoriyaMovement());
    }

    private void Update()
    {
        this.animator.SetFloat("horizontal_velocity", this.rb.velocity.x);
        this.animator.SetFloat("vertical_velocity", this.rb.velocity.y);

        // Horizontal velocity takes priority over vertical; at zero velocity, as during a stun,
        // facingDirection keeps its last value.
        if (this.rb.velocity.x < 0f)
        {
            this.facingDirection = Direction.LEFT;
        }
        else if (this.rb.velocity.x > 0f)
        {
            this.facingDirection = Direction.RIGHT;
        }
        else if (this.rb.velocity.y < 0f)
        {
            this.facingDirection = Direction.DOWN;
        }
        else if (this.rb.velocity.y > 0f)
        {
            this.facingDirection = Direction.UP;
        }
    }

    private IEnumerator GoriyaMovement()
    {
        while (true)
        {
            float currentFrame = Time.frameCount;
            // Random.Range with ints excludes the top value, so the wait is 20 to 199 frames.
            this.targetFrame = currentFrame + Random.Range(20, 200);

            yield return StartCoroutine(this.ChangeDirections(currentFrame, this.targetFrame));
            // Cleared after every pass so the next pass can wait again; a bounce has already set
            // its own velocity.
            enemyMoves.changingDirection = false;

            yield return null;
        }
    }

    public IEnumerator ChangeDirections(float currentFrame, float targetFrame)
    {
        while (enemyMoves.changingDirection == false && Mathf.Abs(currentFrame - targetFrame) > 0.1f) //Waits until the chosen frame is reached or the direction is changed.
        {
            currentFrame = Time.frameCount;

            yield return null;
        }

        if (enemyMoves.changingDirection == false)
        {
            // Returns at once if the velocity is zero.
            yield return StartCoroutine(enemyMoves.GetToCenterOfCell(this.transform.position.x, this.transform.position.y));
            movement.setRandomVelocity(enemyMoves.GetMovementSpeed());
        }
        
    }
}
