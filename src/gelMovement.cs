using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Gel: Changes it's direction roughly every 1-6 cells

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Movement))]
[RequireComponent(typeof(enemyMovementUtilities))]
public class gelMovement : MonoBehaviour
{

    private Rigidbody rb;
    private Movement movement;
    private enemyMovementUtilities enemyMoves;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();
        enemyMoves = GetComponent<enemyMovementUtilities>();
    }

    // Start is called before the first frame update
    void Start()
    {
        movement.setRandomVelocity(enemyMoves.GetMovementSpeed());
        StartCoroutine(GelMovement());
    }

    IEnumerator GelMovement()
    {
        while (true)
        {
            // The int overload excludes 7, so this is 1 to 6 cells.
            int cellsToProgress = Random.Range(1, 7); //minimum is one cell traveled, max is 6
            int numCellsProgressed = 0;

            //Doing this waitforendofframe to wait for unity to update
            yield return new WaitForEndOfFrame();

            yield return StartCoroutine(this.ChangeDirections(cellsToProgress, numCellsProgressed));
            // The flag is cleared here after each run, including one cut short by a wall hit.
            enemyMoves.changingDirection = false;

            yield return null;
        }
    }

    public IEnumerator ChangeDirections(int cellsToProgress, int numCellsProgressed)
    {
        // This tracks whether a pause already happened in this pass, so later code does not pause
        // twice.
        bool waited = false; //this is to check if enemy stopped at sign.
        while (enemyMoves.changingDirection == false && numCellsProgressed < cellsToProgress) //Will run x number of times. There is x number of cells to travel to.
        {
            waited = false;
                yield return StartCoroutine(enemyMoves.GetToCenterOfCell(this.transform.position.x, this.transform.position.y));
                numCellsProgressed += 1;

                // There is no pause after the last cell; that pause comes after the loop.
                if (numCellsProgressed < cellsToProgress) //will always go 1 cell, and then pause for a moment before moving again.
                {
                    Vector2 currentVelocity = rb.velocity;
                    // The velocity is saved and zeroed for the pause, then restored, keeping the
                    // same direction.
                    rb.velocity = Vector2.zero;

                    yield return new WaitForSeconds(Random.Range(0f, 1f));

                    rb.velocity = currentVelocity;
                    waited = true;
                }

            yield return null;
        }

        //Gets out of while loop when the gameObject hits something, or all cells were traveled.
        {
            if (enemyMoves.changingDirection == false)
            {
                // A new direction is picked only when the cells ran out. After a wall hit, the
                // bounce already set the velocity.
                movement.setRandomVelocity(enemyMoves.GetMovementSpeed());
            }
             
            if (enemyMoves.changingDirection == true && numCellsProgressed < cellsToProgress)
            {
                Debug.Log("RAN INTO A WALL");
                
                // After a wall hit with no pause yet, pause once. waited then blocks the final
                // pause.
                if (waited == false)
                {
                    Vector2 currentVelocity = rb.velocity;
                    rb.velocity = Vector2.zero;

                    yield return new WaitForSeconds(Random.Range(0f, 1f));

                    rb.velocity = currentVelocity;
                    waited = true;
                }

                
            }
        }

        //After enemy did whatever its doing above, we're gonna wait some time to move again, if we didn't wait already.
        //If we waited earlier, we're not going to wait anymore
        if (waited == false)
        {
            Vector2 currentVelocity = rb.velocity;
            rb.velocity = Vector2.zero;

            yield return new WaitForSeconds(Random.Range(0f, 1f));

            rb.velocity = currentVelocity;
            waited = true;
        }
    }
}
