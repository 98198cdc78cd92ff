using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    /// <summary>
    /// Set by whichever weapon is attacking and cleared when it ends, so only one attack runs at a
    /// time.
    /// </summary>
    public bool isAttacking;

    public Direction facingDirection = Direction.DOWN;

    private Animator playerAnimator;

    void Awake()
    {
        instance = this;
    }

    // A nonzero input sets the facing, horizontal first as Movement.GetInput prefers it. No input
    // keeps the last facing.
    public void setLastMovementDirection(Vector2 input)
    {
        if (input.x < 0f)
        {
            facingDirection = Direction.LEFT;
        }
        else if (input.x > 0f)
        {
            facingDirection = Direction.RIGHT;
        }
        else if (input.y > 0f)
        {
            facingDirection = Direction.UP;
        }
        else if (input.y < 0f)
        {
            facingDirection = Direction.DOWN;
        }
    }

    public void triggerAttackAnimation()
    {
        if (playerAnimator == null)
        {
            playerAnimator = GameObject.FindWithTag("Player").GetComponent<Animator>();
        }

        if (facingDirection == Direction.UP)
        {
            playerAnimator.SetTrigger("attack_up");
        }
        else if (facingDirection == Direction.DOWN)
        {
            playerAnimator.SetTrigger("attack_down");
        }
        else if (facingDirection == Direction.LEFT)
        {
            playerAnimator.SetTrigger("attack_left");
        }
        else
        {
            playerAnimator.SetTrigger("attack_right");
        }
    }
}
