using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class Movement : MonoBehaviour
{
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    public Vector2 GetInput(float horizontal_input, float vertical_input) {
        // A nonzero horizontal input wins, so a diagonal input becomes purely horizontal, keeping
        // its x sign.
        if (Mathf.Abs(horizontal_input) > 0f) { //if model moves diagonal randomly, then just reassign the direction it's moving in and force it to 
            //go to the left or right side
            vertical_input = 0f;
        }
        else if (Mathf.Abs(vertical_input) > 0f)
        {
            horizontal_input = 0f;
        }

        return new Vector2(horizontal_input, vertical_input);
    }

    //Resets a GameObject's location on the board if the velocity is pointing in a horizontal or vertical direction. Checks the object's position
    //when the speed is bigger than 0 in horizontal or vertical directions, if the object has position with a value that has not reach the center
    //between two cells, it'll reset the object's position.
    public void resetGameObjectPosition(Vector2 current_input)
    {
        double x = this.transform.position.x;
        double y = this.transform.position.y;
        // Rounds to the nearest half: 2.3 becomes 2.5 and 2.2 becomes 2.0.
        float xfinal = Mathf.Round((float)x * 2) / 2.0f;
        float yfinal = Mathf.Round((float)y * 2) / 2.0f;
        
        // When moving vertically and x is not on a half mark, x snaps to the nearest half so the
        // object travels along the grid. For example, x*2 of 4.6 leaves 0.6, so x snaps.
        if (x*2 % 2 != 0 && x * 2 % 2 != 1 && Mathf.Abs(current_input.y) > 0f) {
            this.transform.position = new Vector3(xfinal, (float)y, 0);
        }
        
        if (y*2 % 2 != 0 && y * 2 % 2 != 1 && Mathf.Abs(current_input.x) > 0f)
        {
            this.transform.position = new Vector3(this.transform.position.x, yfinal, 0);
        }
    }

    public void setVelocity(Vector2 current_input, float movement_speed)
    {
        // The Rigidbody is fetched on every call because this can run before Start has set rb.
        rb =  this.GetComponent<Rigidbody>();

        if (rb == null)
        {
            Debug.Log("Bug");
            return;
        }

        rb.velocity = current_input * movement_speed;
    }

    public void setRandomVelocity(float movement_speed)
    {
        float randomHorizontalDir = 0; //-1 for down or left, 0 for not moving, 1 for up and right
        float randomVerticalDir = 0;

        if (Random.Range(0, 2) == 1) //50/50 chance of moving horizontally or vertically
        {
            while (randomHorizontalDir == 0)
            {
                randomHorizontalDir = Random.Range(-1, 2);
            }
        }
        else
        {
            while (randomVerticalDir == 0)
            {
                randomVerticalDir = Random.Range(-1, 2);
            }
        }

        Vector2 gameObjectInput = GetInput(randomHorizontalDir, randomVerticalDir);
        resetGameObjectPosition(gameObjectInput);
        setVelocity(gameObjectInput, movement_speed);
    }

    public void setRandomHorizontalVelocity(float movement_speed)
    {
        float randomHorizontalDir = 0;

        while (randomHorizontalDir == 0)
        {
            randomHorizontalDir = Random.Range(-1, 2);
        }

        Vector2 gameObjectInput = GetInput(randomHorizontalDir, 0f);
        resetGameObjectPosition(gameObjectInput);
        setVelocity(gameObjectInput, movement_speed);
    }

    public void setRandomDiagonalOrNormalVelocity(float movement_speed) //for animation reasons
    {
        // Unlike setRandomVelocity, both axes may be nonzero. Only (0, 0) is rerolled, so
        // diagonals have length √2 and move faster.
        float randomHorizontalDir = Random.Range(-1, 2); //can be 0
        float randomVerticalDir = Random.Range(-1, 2); //can be 0;

        while (randomHorizontalDir == 0f && randomVerticalDir == 0f)
        {
            randomHorizontalDir = Random.Range(-1, 2);
            randomVerticalDir = Random.Range(-1, 2);
        }

        Vector2 gameObjectInput = new Vector2(randomHorizontalDir, randomVerticalDir);

        resetGameObjectPosition(gameObjectInput);
        setVelocity(gameObjectInput, movement_speed);
    }
}
