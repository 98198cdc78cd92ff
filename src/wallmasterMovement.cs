using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Movement))]
[RequireComponent(typeof(enemyMovementUtilities))]
public class wallmasterMovement : MonoBehaviour
{
    /// <summary>
    /// Shared by all wallmasters. It is true only while ResetTheScene runs, so Update stops pinning
    /// the player here and the teleport is not overwritten.
    /// </summary>
    public static bool resetting;
    //Movment speed of the wallmaster
    public float movement_speed=1f;

    public Direction wallmasterWall;

    public GameObject player;

    private Rigidbody rb;
    private Movement movement;
    private enemyMovementUtilities enemyMoves;

    private Animator animator;
    private bool retract;
    private bool hasGrabbedPlayer;
    //Sets the current wall the wallmaster is on
    public void setDirection(Direction d)
    {
        wallmasterWall = d;
        
    }

    void Awake(){
        rb=GetComponent<Rigidbody>();
        movement=GetComponent<Movement>();
        enemyMoves=GetComponent<enemyMovementUtilities>();
        animator=GetComponent<Animator>();
        player=GameObject.Find("Player");

    }

    // Start is called before the first frame update
    void Start()
    {
        AudioSource.PlayClipAtPoint(AudioManager.instance.wallmaster_cry_sound_clip, gameObject.transform.position);
        animator.SetBool("grab", false);
        StartCoroutine(CycleMovement()); //Start the movment cycle
    }

    void Update(){
        // While held, the player has no collider and is moved onto this wallmaster every frame.
        if(hasGrabbedPlayer && !resetting){
            player.GetComponent<BoxCollider>().enabled=false;
            player.transform.position = transform.position;
            
        }
    }


    //Cycles from the wall the link enter to the player and then back to teh wall
    IEnumerator CycleMovement() {
        retract=false;

        //Move from the spawn wall
        if (wallmasterWall == Direction.LEFT){
            Debug.Log("Move from the left wall");
            rb.velocity=Vector2.right * movement_speed;      
        }else if (wallmasterWall == Direction.RIGHT){
            Debug.Log("Move from the right wall");
            rb.velocity=Vector2.left * movement_speed;
        }else if (wallmasterWall == Direction.UP){
            Debug.Log("Move from the up wall");
            rb.velocity=Vector2.down * movement_speed; 
        }else if (wallmasterWall == Direction.DOWN){
            Debug.Log("Move from the down wall");
            rb.velocity=Vector2.up * movement_speed;
        }

        yield return StartCoroutine(MoveEnemyDeltaCells(1f)); //Wait until the enemy has moved from the wall
        Debug.Log("Done");
        // Velocity is cleared first so that a zero velocity after LookForPlayer means no ray
        // reached the player.
        rb.velocity=Vector3.zero; //Stop the wallmaster to look for the player
        LookForPlayer(); //Looks for the player in each direction
        if(rb.velocity==Vector3.zero){
            setTargetVelocity();
        }
        

        // The three-cell leg runs along the axis set above, or it ends at once if no velocity was
        // set.
        yield return StartCoroutine(MoveEnemyDeltaCells(3f)); //Wait until the enemy has moved three cells
        

        rb.velocity=Vector3.zero;

        //Return to the same wall
        if (wallmasterWall == Direction.LEFT){
            Debug.Log("Move to the left wall");
            rb.velocity=Vector2.left * movement_speed;            
        }else if (wallmasterWall == Direction.RIGHT){
            Debug.Log("Move to the right wall");
            rb.velocity=Vector2.right * movement_speed;            
        }else if (wallmasterWall == Direction.UP){
            Debug.Log("Move to the up wall");
            rb.velocity=Vector2.up * movement_speed;            
        }else if (wallmasterWall == Direction.DOWN){
            Debug.Log("Move to the down wall");
            rb.velocity=Vector2.down * movement_speed;            
        }
        retract=true; //As the wallmaster is returning switch this bool value to true
        yield return StartCoroutine(MoveEnemyDeltaCells(1f)); //Wait until the wallmaster reaches the wall
        rb.velocity=Vector3.zero;
        // Only a wallmaster that holds the player runs the reset, and it is destroyed only after
        // the one-second reset has finished.
        if(hasGrabbedPlayer && spawnWallmaster.wallmasterReset){
            resetting=true;
            yield return StartCoroutine(ResetTheScene());
        }
        Destroy(gameObject);

    }
    
    /// <summary>
    /// Rays run left, right, up, down in local space, and a later hit overwrites an earlier one.
    /// </summary>
    void LookForPlayer(){
        
        RaycastHit hit; //Raycast, shoots and stops at the first collider it finds in a certain direction
        
        //Look in one direction at a time
        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector2.left), out hit)){ 
            if(hit.collider.gameObject.CompareTag("Player")){
                rb.velocity=Vector2.left * movement_speed;
            }
        }

        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector2.right), out hit)){
            if(hit.collider.gameObject.CompareTag("Player")){
                rb.velocity=Vector2.right * movement_speed;
            }
        }

        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector2.up), out hit)){
            if(hit.collider.gameObject.CompareTag("Player")){
                rb.velocity=Vector2.up * movement_speed;
            }
        }

        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector2.down), out hit)){
            if(hit.collider.gameObject.CompareTag("Player")){
                rb.velocity=Vector2.down * movement_speed;
            }
        }
        
        //Log when the player was not found in any direction
        if(rb.velocity==Vector3.zero){
            Debug.Log("No velocity");
        }
    }

    /// <summary>
    /// The axis comes from the sign of the velocity, with x checked before y. Moving left from x=20
    /// with delta 1 waits until x&lt;=19. With zero velocity there is no wait. The wait ends only
    /// when the position reaches the target.
    /// </summary>
    IEnumerator MoveEnemyDeltaCells(float delta){
        float finalCoordinate;
        // Waits until the game object has moved delta units in its direction of travel
        if(rb.velocity.x < 0f){
            finalCoordinate=transform.position.x - delta;
            while(transform.position.x>finalCoordinate){
                yield return null;
            }
        }else if(rb.velocity.x > 0f){
            finalCoordinate=transform.position.x + delta;
            while(transform.position.x<finalCoordinate){
                yield return null;
            }
        }else if(rb.velocity.y < 0f){
            finalCoordinate=transform.position.y - delta;
            while(transform.position.y>finalCoordinate){
                yield return null;
            }
        }else if(rb.velocity.y > 0f){
            finalCoordinate=transform.position.y + delta;
            while(transform.position.y<finalCoordinate){
                yield return null;
            }
        }
        movement.resetGameObjectPosition(transform.position);
        yield return null;
    }

    void setTargetVelocity(){
        
        if(wallmasterWall == Direction.RIGHT || wallmasterWall == Direction.LEFT){
            // Rooms are 11 units tall. At y=28, 28%11=6 is above the middle, so it heads down. At
            // y=27 the result is 5, so it heads up.
            if(transform.position.y%11f > 5f){
                rb.velocity = Vector2.down * movement_speed;
            }else{
                rb.velocity = Vector2.up * movement_speed;
            }
        }else{
            // Rooms are 16 units wide. At x=42, 42%16=10 is right of the middle, so it heads left.
            if(transform.position.x%16f > 8f){
                rb.velocity = Vector2.left * movement_speed;
            }else{
                rb.velocity = Vector2.right * movement_speed;
            }
        }
    }

    void OnTriggerEnter(Collider other){
        // A grab is ignored in god mode or while another grab's reset is still pending.
        if(other.CompareTag("Player") && Cheat.godMode == false && !spawnWallmaster.wallmasterReset){
            hasGrabbedPlayer=true;
            WallmasterGrab(other);
            
            
        }
    }

    //Wallmaster grab animation
    public void WallmasterGrab(Collider other){
        Debug.Log("GOTCHA");
        player.GetComponent<HasHealth>().AlterHealth(-1);
            
        animator.SetBool("grab", true);
        other.GetComponent<ArrowKeyMovement>().enabled=false;
        other.GetComponent<WeaponManager>().enabled=false;
        // This shared flag blocks further grabs until the reset ends. It also makes rooms with no
        // living enemies respawn them.
        spawnWallmaster.wallmasterReset=true;
    }
    //Resets the player after being grabbed
    public IEnumerator ResetTheScene(){
        player.GetComponent<Rigidbody>().velocity=Vector3.zero;
        // The player and camera always return to these fixed world positions, whatever room the
        // grab happened in.
        player.transform.position=new Vector3(39.49f, 3.8f);
        Camera.main.transform.position=new Vector3(39.5f, 7.13f, -13.81f);
        // Collider and controls stay off for one more second after the teleport.
        yield return new WaitForSeconds(1f);
        player.GetComponent<BoxCollider>().enabled=true;
        player.GetComponent<ArrowKeyMovement>().enabled=true;
        player.GetComponent<WeaponManager>().enabled=true;
        animator.SetBool("grab", false);

        // Both flags are cleared last, so rooms and other wallmasters see the reset until the
        // player is active again.
        spawnWallmaster.wallmasterReset=false;
        resetting=false;
    }

}
