/*
 * Moves an enemy along one axis and, after a random 20 to 199 frames, turns it in a new random
 * direction at the next whole coordinate. Start sets a first direction and launches a loop
 * coroutine that calls ChangeDirections over and over. ChangeDirections ends early if a wall or
 * water bounce in enemyMovementUtilities sets changingDirection, and the loop then clears that
 * flag so the next pass can wait again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Movement))]
[RequireComponent(typeof(enemyMovementUtilities))]
public class stalfosMovement : MonoBehaviour
{

    private Rigidbody rb;
    private Movement movement;
    private enemyMovementUtilities enemyMoves;
    private Transform tf;
    private float targetFrame;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();
        enemyMoves = GetComponent<enemyMovementUtilities>();
    }

    // Start is called before the first frame update
    void Start()
    {
        this.tf = GetComponent<Transform>();
        this.targetFrame = 0;
        movement.setRandomVelocity(enemyMoves.GetMovementSpeed());
        StartCoroutine(StalfosMovement());
    }

    private IEnumerator StalfosMovement()
    {
        while (true)
        {
            float currentFrame = Time.frameCount;
            this.targetFrame = currentFrame + Random.Range(20, 200);

            yield return StartCoroutine(this.ChangeDirections(currentFrame, this.targetFrame));
            enemyMoves.changingDirection = false;

            yield return null;
        }
    }

    public IEnumerator ChangeDirections(float currentFrame, float targetFrame)
    {
        // Time.frameCount rises by one each frame, so currentFrame reaches targetFrame exactly and
        // the 0.1 tolerance only absorbs float comparison.
        while (enemyMoves.changingDirection == false && Mathf.Abs(currentFrame - targetFrame) > 0.1f) //Waits until the chosen frame is reached or the direction is changed.
        {
            currentFrame = Time.frameCount;
            
            yield return null;
        }


        if (enemyMoves.changingDirection == false)
        {
            yield return StartCoroutine(enemyMoves.GetToCenterOfCell(this.transform.position.x, this.transform.position.y));
            movement.setRandomVelocity(enemyMoves.GetMovementSpeed());
        }
    }
}
