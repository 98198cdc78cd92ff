/*
 * Lets the player push a block one unit in the direction they face. While the player keeps
 * touching the block, a counter rises once per collision-stay callback. When it reaches
 * requiredPushDuration, the block checks its allowed directions against GameController's facing
 * direction and slides that way over moveTime.
 */
using UnityEngine;

public class MovableBlock : MonoBehaviour
{
    public bool movable_UP;

    public bool movable_LEFT;
    public bool movable_RIGHT;
    
    public bool movable_DOWN;

    public bool pushed;

    [SerializeField] private int moveTime = 1;

    [SerializeField] private int requiredPushDuration = 20;

    private int currentPushDuration = 0;

    [SerializeField] private bool pushable = true;



    private void OnCollisionEnter(Collision collision)
    {
        
    }

    private void OnCollisionStay(Collision collision)
    {
        if(pushable)
        {
            if (collision.gameObject.CompareTag("Player") )
            {
                // With the default of 20, the first 20 contact steps only count up and the 21st
                // moves the block. The counter is not reset here, so a move that fails is tried
                // again on every later step of contact.
                if (currentPushDuration == requiredPushDuration)
                {
                    MoveBlock(collision);
                }
                else
                {
                    currentPushDuration++;
                }
            }
        }
        
    }

    private void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            // Losing contact throws away the progress, so the push must be continuous.
            currentPushDuration = 0;
        }
    }

    private void MoveBlock(Collision collision)
    {
        // This is cleared before the direction is chosen. After a successful move the block stays
        // unpushable, so it moves only once.
        pushable = false;
        pushed = true;

        Debug.Log("MOVE BLOCK!");

        Vector3 initialPosition = transform.position;
        Vector3 moveToPosition;

        if (movable_UP && GameController.instance.facingDirection == Direction.UP)
        {
            moveToPosition = initialPosition + new Vector3(0.0f, 1.0f, 0.0f);
        }
        else if (movable_LEFT && GameController.instance.facingDirection == Direction.LEFT)
        {
            moveToPosition = initialPosition + new Vector3(-1.0f, 0.0f, 0.0f);
        }
        else if (movable_RIGHT && GameController.instance.facingDirection == Direction.RIGHT)
        {
            moveToPosition = initialPosition + new Vector3(1.0f, 0.0f, 0.0f);
        }
        else if (movable_DOWN && GameController.instance.facingDirection == Direction.DOWN)
        {
            moveToPosition = initialPosition + new Vector3(0.0f, -1.0f, 0.0f);
        }
        else
        {
            pushable = true;
            pushed = false;
            return;
        }

        AudioSource.PlayClipAtPoint(AudioManager.instance.found_secret_sound_clip, collision.gameObject.transform.position);
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, initialPosition, moveToPosition, moveTime));
    }

}
