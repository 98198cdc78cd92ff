/*
 * Drives an object from the arrow keys: each frame the raw horizontal and vertical axes go through
 * Movement to a direction, which repositions the object, is reported to GameController as the last
 * movement direction, and sets the velocity at movement_speed.
 */
using UnityEngine;

public class ArrowKeyMovement : MonoBehaviour
{
    Rigidbody rb;
    Movement movement;

    public float movement_speed = 4.0f;

    // Awake is called before Start
    private void Awake()
    {
        // A missing Rigidbody or Movement is added here, so Update can use both without null
        // checks.
        rb = GetComponent<Rigidbody>();
        if(rb == null)
        {
            gameObject.AddComponent<Rigidbody>();
            rb = GetComponent<Rigidbody>();
        }

        movement = GetComponent<Movement>();
        if(movement == null)
        {
            gameObject.AddComponent<Movement>();
            movement = GetComponent<Movement>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        float h = Input.GetAxisRaw("Horizontal");
        float v = Input.GetAxisRaw("Vertical");

        Vector2 input_direction = movement.GetInput(h, v);

        movement.resetGameObjectPosition(input_direction);

        GameController.instance.setLastMovementDirection(input_direction);

        movement.setVelocity(input_direction, movement_speed);
    }
}
