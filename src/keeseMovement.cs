using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class keeseMovement : MonoBehaviour
{
    private Rigidbody rb;
    private Movement movement;
    private enemyMovementUtilities enemyMoves;
    private float deltaTime;
    public Animator keeseAnimator;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();
        enemyMoves = GetComponent<enemyMovementUtilities>();
        this.keeseAnimator = this.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        //Sets a keese speed because the ranges are too large to randomize keeses on runtime
        float keeseSpeed = enemyMoves.SetKeeseSpeed();

        movement.setRandomDiagonalOrNormalVelocity(keeseSpeed);
        // The flap rate scales with speed: speed 4 plays at 1x, and speed 0 freezes the animation.
        this.keeseAnimator.speed = keeseSpeed / 4f;
        enemyMoves.changingDirection = false;
        StartCoroutine(KeeseMovement());

    }

    private void Update()
    {
    }

    private IEnumerator KeeseAnimation()
    {
        // Waits two seconds before clearing is_still. A stopped keese keeps this loop waiting,
        // then still moves on with zero velocity.
        yield return new WaitForSeconds(2f); //when visited and back, this is also called a new time, so this ensures that the previous call didn't
        //break this.
        this.keeseAnimator.SetBool("is_still", false);
    }

    private IEnumerator KeeseMovement()
    {
        while (true)
        {
            //Moves in the center of a cell, while also resetting the changingDirection
            //back to false
            if (rb.velocity == Vector3.zero)
            {
                this.keeseAnimator.SetBool("is_still", true);

                yield return StartCoroutine(KeeseAnimation());
            }

            // The position is passed as the direction, so both axes count as moving whenever they
            // are nonzero.
            movement.resetGameObjectPosition(this.transform.position);
            enemyMoves.changingDirection = false;

            //Makes the keese go through a random amount of cells until it changes movement speed and direction
            int randomCellsToProgress = Random.Range(1, 13);
            int numCellsProgressed = 0;

            yield return StartCoroutine(this.ChangeDirections(randomCellsToProgress, numCellsProgressed));
            yield return null;
        }
        

    }

    public IEnumerator ChangeDirections(int cellsToProgress, int numCellsProgressed)
    {
        //There is a lot of logic here for a security check
        //If keese runs through until it travels X number of cells, it'll automatically slow
        //down after the last cell.
        while (enemyMoves.changingDirection == false && numCellsProgressed < cellsToProgress)
        {
            yield return StartCoroutine(this.MoveKeese());
            numCellsProgressed += 1;
            yield return null;

        }

        if (enemyMoves.changingDirection == false) //random direction out of carelessness of the above loop
        {
            float keeseSpeed = enemyMoves.SetKeeseSpeed();
            movement.setRandomDiagonalOrNormalVelocity(keeseSpeed);
            this.keeseAnimator.speed = keeseSpeed / 4f;
        }

        // The flag is cleared here because the bounce already chose the new velocity.
        if (enemyMoves.changingDirection == true)
        {
            enemyMoves.changingDirection = false;
        }
        
    }

    IEnumerator MoveKeese()
    {
        float finalCoordinate;

        //wait till object is in the center of a cell based off its velocity
        if (rb.velocity.x < 0f)
        {
            // Each step is half a cell. When it is not cut short, the position is snapped to the
            // exact target to undo per-frame overshoot.
            finalCoordinate = this.transform.position.x - 0.5f;

            while (this.transform.position.x > finalCoordinate && enemyMoves.changingDirection == false)
            {
                yield return null;
            }
            // After a collision there is no snap, so the bounce's own position correction stands.
            if (enemyMoves.changingDirection == false) //change direction if another keese isn't in the way
            {
                this.transform.position = new Vector3(finalCoordinate, this.transform.position.y);
            }
            
        }
        else if (rb.velocity.x > 0f)
        {
            finalCoordinate = this.transform.position.x + 0.5f;
            while (this.transform.position.x < finalCoordinate && enemyMoves.changingDirection == false)
            {
                yield return null;
            }
            if (enemyMoves.changingDirection == false)
            {
                this.transform.position = new Vector3(finalCoordinate, this.transform.position.y);
            }
        }
        else if (rb.velocity.y < 0f)
        {
            finalCoordinate = this.transform.position.y - 0.5f;
            while (this.transform.position.y > finalCoordinate && enemyMoves.changingDirection == false)
            {
                yield return null;
            }
            if (enemyMoves.changingDirection == false)
            {
                this.transform.position = new Vector3(this.transform.position.x, finalCoordinate);
            }
        }
        else if (rb.velocity.y > 0f)
        {
            finalCoordinate = this.transform.position.y + 0.5f;
            while (this.transform.position.y < finalCoordinate && enemyMoves.changingDirection == false)
            {
                yield return null;
            }
            if (enemyMoves.changingDirection == false)
            {
                this.transform.position = new Vector3(this.transform.position.x, finalCoordinate);
            }
        }
        yield return null;
    }

}
