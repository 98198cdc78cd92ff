using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
    This class that's related to all enemies. Since enemies move differently, any logic that's related 
    to all of these gameObjects will be written here.
*/
public class enemyMovementUtilities : MonoBehaviour
{

    public float movement_speed = 1f;
    public bool changingDirection;
    // The direction the last wall or water bounce chose.
    private Vector2 bounceDirection;
    private Movement movement;
    private Rigidbody rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        movement = GetComponent<Movement>();

        changingDirection = false;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Rotation is reset every frame so physics contacts never leave the sprite tilted.
        this.GetComponent<Transform>().rotation = Quaternion.identity;

        //for Boss, keeps Boss on screen
        float x = this.transform.position.x;
        float y = this.transform.position.y;

        // Z is forced to 0 each frame so nothing drifts off the play plane.
        this.transform.position = new Vector3(x, y, 0f);

        // A wallmaster reset clears the flag so movement coroutines waiting on it can run again.
        if (spawnWallmaster.wallmasterReset)
        {
            changingDirection = false;
        }
    }

    public float GetMovementSpeed() { return movement_speed; }

    //This is only for The Keese due to its wide range of speed options.
    //Keese will have its own speed chosen at random and will stick to that speed.
    //Uses Random.Range to choose a speed for consistency sake
    public float SetKeeseSpeed()
    {
        if (this.gameObject.GetComponent<keeseMovement>() != null)
        {
            // The int overload of Random.Range excludes the upper bound, so the speed is a whole
            // number from 0 to 4, and 0 leaves the keese still.
            movement_speed = Random.Range(0, 5);
            return movement_speed;
        }
        else
        {
            Debug.Log("Not a keese");
            // Returning 0 means a caller that skips the keese check gets a stopped object, not an
            // error.
            return 0f; //shouldn't ever reach here
        }
    }

    /*
        Waits until the gameObject reaches the next whole coordinate in the direction it's moving. This allows enemies to only
        change directions in the center of cells. All gameObjects must call this method to be in the center of a cell
    */
    public IEnumerator GetToCenterOfCell(float startingX, float startingY)
    {
        // Only one axis is checked, in the order left, right, down, up, so a diagonal velocity
        // waits on x alone. With zero velocity the coroutine ends at once.
        int finalCoordinate;
        //wait till object is in the center of a cell based off its velocity
        if (this.rb.velocity.x < 0f)
        {
            // Moving left from 3.4 waits until x <= 3. If startingX is already whole, Floor
            // returns the same value and the wait ends at once.
            finalCoordinate = Mathf.FloorToInt(startingX);
            // The loop also ends as soon as changingDirection is set, so a collision cuts the wait
            // short.
            while (this.transform.position.x > finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
        else if (this.rb.velocity.x > 0f)
        {
            finalCoordinate = Mathf.CeilToInt(startingX);
            while (this.transform.position.x < finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
        else if (this.rb.velocity.y < 0f)
        {
            finalCoordinate = Mathf.FloorToInt(startingY);
            while (this.transform.position.y > finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
        else if (this.rb.velocity.y > 0f)
        {
            finalCoordinate = Mathf.CeilToInt(startingY);
            while (this.transform.position.y < finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Unlike GetToCenterOfCell, the target may be a half coordinate, whichever of the whole or
    /// half mark lies ahead and nearer.
    /// </summary>
    public IEnumerator GetToClosestCenterOrEdgeOfCell(float startingX, float startingY)
    {
        float finalCoordinate;
        if (this.rb.velocity.x < 0f)
        {
            int roundDown = Mathf.FloorToInt(startingX);
            int roundUp = Mathf.CeilToInt(startingX);

            // Moving left from 3.7, roundUp 4 is nearer, so the target is 3.5. From 3.3 the target
            // is 3. Ties go to roundDown.
            if (Mathf.Abs(roundUp - startingX) < Mathf.Abs(startingX - roundDown))
            {
                finalCoordinate = roundUp - .5f;
            }
            else { finalCoordinate = roundDown; }
            while (this.transform.position.x > finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
        else if (this.rb.velocity.x > 0f)
        {
            int roundDown = Mathf.FloorToInt(startingX);
            int roundUp = Mathf.CeilToInt(startingX);

            if (Mathf.Abs(roundUp - startingX) < Mathf.Abs(startingX - roundDown))
            {
                // Moving right from 3.7 the target is 4. From 3.3 it is 3.5.
                finalCoordinate = roundUp;
            }
            else { finalCoordinate = roundDown + .5f; }
            while (this.transform.position.x < finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
        else if (this.rb.velocity.y < 0f)
        {
            int roundDown = Mathf.FloorToInt(startingY);
            int roundUp = Mathf.CeilToInt(startingY);

            if (Mathf.Abs(roundUp - startingY) < Mathf.Abs(startingY - roundDown))
            {
                finalCoordinate = roundUp - .5f;
            }
            else { finalCoordinate = roundDown; }
            while (this.transform.position.y > finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
        else if (this.rb.velocity.y > 0f)
        {
            int roundDown = Mathf.FloorToInt(startingY);
            int roundUp = Mathf.CeilToInt(startingY);

            if (Mathf.Abs(roundUp - startingY) < Mathf.Abs(startingY - roundDown))
            {
                finalCoordinate = roundUp;
            }
            else { finalCoordinate = roundDown + .5f; }
            while (this.transform.position.y < finalCoordinate && changingDirection == false)
            {
                yield return null;
            }
        }
    }

    //Sets the changingDirection boolean.
    private void setChangingDirection(bool value)
    {
        this.changingDirection = value;
    }

    //This method will detect collisions with the borders that lead to other rooms.
    //Essentially it will just make all gameObjects stop at the border.
    private void DetectBorderCollisions(Collider other)
    {
        // Wallmaster and aquamentus never bounce off walls or water here.
        if (this.gameObject.GetComponent<wallmasterMovement>() != null || this.gameObject.GetComponent<aquamentusMovement>() != null) { return; }

        // Every enemy, a keese too, re-runs the bounce on every wall or water hit, even while it is
        // already changing direction, so a bounce at a corner can't carry it into the other wall.
        if (other.gameObject.CompareTag("wall") || other.gameObject.CompareTag("water"))
        {
            // Set when an earlier hit already bounced the object, as at a corner where two walls
            // are hit at once.
            bool bounced = this.changingDirection;

            //Stop object from going anywhere
            this.changingDirection = true;

            //Now we choose a direction to go in where the inverse of its collision is chosen.
            //Basically check if its coming from the right, then only go left, etc.

            //Arrived from
            float x = 0f;
            float y = 0f;

            //If its keese, keese will just choose a random direction to go from vs normal gameObjects.
            if (this.gameObject.GetComponent<keeseMovement>() != null)
            {
                // After an earlier bounce, the keese starts from the direction that bounce chose, so
                // the axis it turned away from the other wall stays turned.
                if (bounced)
                {
                    x = bounceDirection.x;
                    y = bounceDirection.y;
                }
                // Random.Range(-1, 2) gives -1, 0 or 1. The loop rerolls the (0, 0) case, so a
                // keese always gets one of the eight straight or diagonal directions.
                while (x == 0f && y == 0f)
                {
                    x = Random.Range(-1, 2);
                    y = Random.Range(-1, 2);
                }
            }
            else
            {
                // Other enemies get exactly one nonzero axis, so they never move diagonally.
                if (Random.Range(0, 2) == 1) //50/50 chance of moving horizontally or vertically when its not keese.
                {
                    while (x == 0f)
                    {
                        x = Random.Range(-1, 2);
                    }
                }
                else
                {
                    while (y == 0f)
                    {
                        y = Random.Range(-1, 2);
                    }
                }

            }

            //Find explicit point of contact
            Vector3 pointOfContact = other.ClosestPoint(transform.position);
            // Contact x is taken modulo 16 and y modulo 11, so the edge bands below are measured
            // within that span. A contact at x 17.2 gives 1.2.
            float PointofContactInXCell = (pointOfContact.x) % 16f;
            float PointofContactInYCell = (pointOfContact.y) % 11f;

            //Consider point of contact and distance between object and point of contact

            //This basically checks if any point in the range of 0-1.5 or 13.5-15 (LeftmostandRightmostcell) in PointOfContactxCell was hit, which then
            //it checks the pointOfContact for their distance. For example, if pointOfContact.x is 0 (leftmostside), and the object
            //is slightly to the right of the wall, a collision is observed. This will check for the distance of that gameObject in reference to the wall. If the
            //difference is negative (since the wall is on the left), then it'll do the inverse of that position, so the gameObject will travel more to the right
            //since that's where the player came from. This is done for all cases.

            if (PointofContactInXCell <= 1.5f) //happens between 0 to 1.5 in x
            {
                // Near the left edge, force x positive so the object heads away from the wall.
                // Snapping up to the next whole x keeps it off the collider.
                x = Mathf.Abs(x);

                this.transform.position = new Vector3(Mathf.Ceil(this.transform.position.x), this.transform.position.y);

            }
            else if (PointofContactInXCell >= 13.5f) //happens between 13.5 to 15 in x
            {
                // Near the right edge, x is forced negative and the position snaps down to a whole
                // x.
                x = Mathf.Abs(x) * -1;

                this.transform.position = new Vector3(Mathf.Floor(this.transform.position.x), this.transform.position.y);

            }
            else if (PointofContactInYCell <= 1.5f) //happens between 0 to 1.5  in y
            {
                y = Mathf.Abs(y);

                this.transform.position = new Vector3(this.transform.position.x, Mathf.Ceil(this.transform.position.y));

            }
            else if (PointofContactInYCell >= 8.5f) //happens between 8.5 to 11 in y
            {
                // The top band starts at 8.5 of the 11-unit span, not at 13.5 as on x.
                y = Mathf.Abs(y) * -1;

                this.transform.position = new Vector3(this.transform.position.x, Mathf.Floor(this.transform.position.y));

            }
            else
            {
                //diff between our object and point of contact
                float xdiff = (pointOfContact.x) - (this.transform.position.x);
                float ydiff = (pointOfContact.y) - (this.transform.position.y);

                // Away from the edges, the axis with the larger gap to the contact is treated as
                // the blocked one. Ties go to x.
                if (Mathf.Abs(xdiff) >= Mathf.Abs(ydiff))
                {
                    // A contact at or left of the centre means the wall is on the left, so x turns
                    // positive.
                    if (xdiff <= 0) //object is going right
                    {
                        x = Mathf.Abs(x);
                        
                        this.transform.position = new Vector3(Mathf.Ceil(this.transform.position.x), this.transform.position.y);

                    }
                    else //object is going left
                    {
                        x = Mathf.Abs(x) * -1;

                        this.transform.position = new Vector3(Mathf.Floor(this.transform.position.x), this.transform.position.y);

                    }
                }
                else
                {
                    if (ydiff <= 0)
                    {
                        y = Mathf.Abs(y);

                        this.transform.position = new Vector3(this.transform.position.x, Mathf.Ceil(this.transform.position.y));
                    }
                    else
                    {
                        y = Mathf.Abs(y) * -1;
                        
                        this.transform.position = new Vector3(this.transform.position.x, Mathf.Floor(this.transform.position.y));
                    }
                }
            }

            //Create that vector we're going to travel towards
            Vector2 newDirection = new Vector2(x, y);
            bounceDirection = newDirection;
            
            // The position is snapped before the new velocity is set, so the move starts on the
            // half-cell grid.
            movement.resetGameObjectPosition(newDirection);

            if (this.gameObject.GetComponent<keeseMovement>() != null)
            {
                // This speed is 0 to 5 and is not stored in movement_speed, so GetMovementSpeed
                // still returns the earlier keese speed.
                float randomKeeseSpeed = Random.Range(0, 6);
                movement.setVelocity(newDirection, randomKeeseSpeed);
            }
            else
            {
                movement.setVelocity(newDirection, this.movement_speed);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        DetectBorderCollisions(other);
    }

}
