using UnityEngine;

/// <summary>
/// The first numEnemiesInRoom children are the enemies. They stay inactive until the player enters,
/// are recloned after a wallmaster reset and, once all are dead, a key is spawned.
/// </summary>
public class roomEnemies : MonoBehaviour
{
    //Stores the amount of enemies in the current room
    public int numEnemiesInRoom;
    //Used to check if the room has a key stored in it
    public bool roomSpawnsAKey;
    public GameObject keyToSpawn; //If the room spawns a key
    public AudioClip key_spawn_sound_clip;
    public float keyXPos;
    public float keyYPos;
    
    //Variable used to store the enemy
    GameObject keyEnemy;
    private GameObject keyAttachedToEnemy; //Checkes if the key is attached to the enemy
    private bool alreadySpawned; //Checks to see if the enemy has already spawned the key
    private float roomEnemyHealth; //Stores the health of the current enemy
    private bool entering; //Checks to see if they are inside this room rather than traversing through (used to spawn a key if the enemy is holding it)
    private int numEnemiesStillAlive; //Gets the amount of enemies still alive

    

    // Start is called before the first frame update
    void Start()
    {
        //Loads values from the transform.GetChild(0) used to check the integrity of the enemies health, as well as wallmaster resets
        roomEnemyHealth = transform.GetChild(0).gameObject.GetComponent<HasHealth>().GetHealth();
        // The first child's health is kept and later given to every enemy on reset.
        numEnemiesStillAlive = numEnemiesInRoom;

        if(transform.GetComponentInChildren<holdsAKey>() != null){
            keyEnemy = transform.GetComponentInChildren<holdsAKey>().gameObject;
            // This key is created at start, and Update keeps moving it to the holding enemy.
            keyAttachedToEnemy = Instantiate(keyToSpawn, keyEnemy.transform.position, Quaternion.identity);
        }


        //Deactivates the enemies so they only spawn after the player enters the room
        for(int i = 0; i < transform.childCount; i++){
            // Only children with HasHealth and health above zero are hidden. Other children stay
            // as they are.
            if(transform.GetChild(i).gameObject.GetComponent<HasHealth>()!= null){
            if(transform.GetChild(i).gameObject.GetComponent<HasHealth>().GetHealth() > 0){
                transform.GetChild(i).gameObject.SetActive(false);
            }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {   
        //Move the key with the enemy if it is attached to it
        if(transform.GetComponentInChildren<holdsAKey>() != null && keyAttachedToEnemy != null){
            keyEnemy = transform.GetComponentInChildren<holdsAKey>().gameObject;
            keyAttachedToEnemy.transform.position = keyEnemy.transform.position;
        }
        numEnemiesStillAlive = getNumEnemiesAlive();
        //Resets the enemies once the wallmaster has returned the player back to the room, only if the room has been reset
        if(spawnWallmaster.wallmasterReset && numEnemiesStillAlive<=0){
            for(int i = 0; i<numEnemiesInRoom; i++){
                GameObject childEnemy=transform.GetChild(i).gameObject;
                    if(childEnemy.GetComponent<HasHealth>()!=null){
                        childEnemy.GetComponent<HasHealth>().SetHealth(roomEnemyHealth); //Resets the rooms enemies health so boss fights arent impacted
                        childEnemy.SetActive(false);
                        // Destroy is deferred and SetParent appends the clone last, so GetChild(i)
                        // still reaches each original during the loop.
                        GameObject enemy = Instantiate(childEnemy, new Vector3(childEnemy.transform.position.x,childEnemy.transform.position.y), Quaternion.identity); //Duplicated the game object and spawns it in teh desired position
                        if(transform != null){
                            enemy.transform.SetParent(transform); //Checks that transform if not null to set the parent (rooms game objects)
                        }
                        
                        enemy.SetActive(false);
                        Destroy(childEnemy); //Destroys the old enemy that is untouched
                    }

            }
        }

        if(!roomSpawnsAKey){
            return;
        }

        //Spawn the key once all enemies in the room are dead
            if(numEnemiesStillAlive <= 0 && !alreadySpawned && entering){
                AudioSource.PlayClipAtPoint(key_spawn_sound_clip, transform.position);
                Instantiate(keyToSpawn, new Vector3(transform.position.x + keyXPos, transform.position.y + keyYPos), Quaternion.identity);
                alreadySpawned = true;
            }
     }

    private void OnTriggerStay(Collider other){
        
        if(other.gameObject.CompareTag("Player")){
            //If not already in the room and not transitioning to a new room, spawn all the enemies in the room
            if(!entering && !Door.roomTransition){
                for(int i=0;i<numEnemiesInRoom; i++){
                    GameObject childEnemy = transform.GetChild(i).gameObject;
                    if(childEnemy.GetComponent<HasHealth>()!=null && childEnemy.GetComponent<HasHealth>().GetHealth()>0){
                        childEnemy.SetActive(true);
                        if(childEnemy.GetComponent<aquamentusMovement>()){
                            // Aquamentus is given 3 health on every entry.
                            childEnemy.GetComponent<HasHealth>().SetHealth(3); //Sets aquamentus's health only if he has died to keep the rooms integrity between all rooms
                        }
                        // Cloning the activated original yields an active enemy at its x and y,
                        // with z set to zero.
                        GameObject enemy = Instantiate(childEnemy, new Vector3(childEnemy.transform.position.x,childEnemy.transform.position.y), Quaternion.identity); //Duplicated the game object and spawns it in teh desired position
                        if(transform != null){
                        enemy.transform.SetParent(transform); //Checks that transform if not null to set the parent (rooms game objects)
                        }
                        Destroy(childEnemy); //Destroys the old enemy that is untouched
                    }

                }
                entering=true;
            }else if(entering && Door.roomTransition){
                //Deactivates the current rooms enemies before transitioning to a render the enemy more efficient to render
                entering=false;
                // On leaving through a door, living enemies are hidden. Dead ones are left as they
                // are.
                for(int i=0; i<transform.childCount; i++){
                    //Remove enemies within the room when the player changes rooms
                    if(transform.GetChild(i).gameObject.GetComponent<HasHealth>()!=null && transform.GetChild(i).gameObject.GetComponent<HasHealth>().GetHealth()>0){
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
    }


    //Getter methods
    public bool getEntering(){
        return entering;
    }

    /// <summary>
    /// This counts the first numEnemiesInRoom children, whether active or not. The room must have
    /// at least that many children.
    /// </summary>
    public int getNumEnemiesAlive(){
        int enemyAlive=0;
        for(int j=0;j<numEnemiesInRoom;j++){
            //Checks to see if the transform is not null and that their health isnt negative (alive), returns number of enemies alive
            if((transform.GetChild(j).gameObject.GetComponent<HasHealth>())!=null && (transform.GetChild(j).gameObject.GetComponent<HasHealth>().GetHealth() > 0)){
                    enemyAlive++;

                    }
            }
        return enemyAlive;
    }


}
