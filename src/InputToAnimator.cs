/*
 * Copies raw arrow-key input into Animator parameters each frame and reports it to GameController
 * as the movement direction. It pauses the animation while the player is idle and not attacking.
 * While the animator's 'stunned' flag is set and there is no input, it picks an idle-stun pose
 * from GameController's facing direction.
 */
using UnityEngine;

public class InputToAnimator : MonoBehaviour
{
    ArrowKeyMovement controls;
    Animator animator;

    Direction facing;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        controls = GetComponent<ArrowKeyMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        // Everything is skipped while ArrowKeyMovement is disabled, as in the first moments of a
        // player stun, so the animator keeps its last parameters.
        if (!controls.isActiveAndEnabled) return;

        animator.SetFloat("horizontal_input", Input.GetAxisRaw("Horizontal"));
        animator.SetFloat("vertical_input", Input.GetAxisRaw("Vertical"));

        GameController.instance.setLastMovementDirection(new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")));

        // This is read after the call above, so any facing change that call makes from this
        // frame's input is seen.
        facing = GameController.instance.facingDirection;

        if (Input.GetAxisRaw("Horizontal") == 0.0f && Input.GetAxisRaw("Vertical") == 0.0f && !GameController.instance.isAttacking)
        {
            // Speed 0 holds the current animation frame while the player stands still.
            animator.speed = 0.0f;
            animator.SetBool("is_moving", false);
        }
        else
        {
            animator.speed = 1.0f;
            animator.SetBool("is_moving", true);
        }

        // STUN LOGIC
        // NOTE: IF NO DIRECTIONAL INPUT, STUN IN LAST FACING DIRECTION
        if (animator.GetBool("stunned"))
        {
            if(!animator.GetBool("is_moving"))
            {
                if(facing == Direction.UP)
                {
                    Debug.Log("up idle stun");
                    // Speed is forced back to 1 so the stun animation plays, even though the idle
                    // branch above set it to 0.
                    animator.speed = 1.0f;
                    animator.SetFloat("vertical_idle_stun", 1.0f);
                }

                if (facing == Direction.DOWN)
                {
                    Debug.Log("down idle stun");
                    animator.speed = 1.0f;
                    animator.SetFloat("vertical_idle_stun", -1.0f);
                }

                if (facing == Direction.LEFT)
                {
                    Debug.Log("left idle stun");
                    animator.speed = 1.0f;
                    animator.SetFloat("horizontal_idle_stun", -1.0f);
                }

                if (facing == Direction.RIGHT)
                {
                    Debug.Log("right idle stun");
                    animator.speed = 1.0f;
                    animator.SetFloat("horizontal_idle_stun", 1.0f);
                }
            }

            
        }
        else
        {
            // Both values are cleared when not stunned, so the next stun starts at zero on the
            // axis it does not set.
            animator.SetFloat("vertical_idle_stun", 0.0f);
            animator.SetFloat("horizontal_idle_stun", 0.0f);
        }
    }
}
