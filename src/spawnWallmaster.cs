using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This class if for spawning the wallmaster model when the player enters any column adjacent the their walk way
public class spawnWallmaster : MonoBehaviour
{
    public GameObject wallmaster_prefab;
    /// <summary>
    /// Shared by all spawners and wallmasters. It is set on a grab and cleared when the reset ends.
    /// </summary>
    public static bool wallmasterReset;

    private GameObject player;

    private wallmasterMovement wmm;

    //Stores the data if the wallmaster is then  currently being spawned in
    private bool isSpawning;

    void Start(){
        player = GameObject.Find("Player");
        // The direction is written onto the prefab itself, so each spawn copies the last direction
        // set.
        wmm=wallmaster_prefab.GetComponent<wallmasterMovement>();
    }
    

    private void OnTriggerStay(Collider other){
        // isSpawning is set before the coroutine first yields when a player exists, so each
        // trigger spawns at most one wallmaster per 2.5 seconds.
        if(other.gameObject.CompareTag("Player") && !isSpawning){
            //When the player is in the wall and not already spawning then spawn the wallmaster in a random wall
            float wallmasterPosX = 0; 
            float wallmasterPosY = 0;
            // The wall is chosen by the trigger's exact room-local offset: x 2 is left, 13 is
            // right, y 8 is top and y 2 is bottom. Any other offset spawns at the origin.
            if(transform.position.x%16==2){ // If an enemy is spawning on the left wall
                wmm.setDirection(Direction.LEFT);
                // One unit past the trigger, inside the wall.
                wallmasterPosX = transform.position.x-1;
                // Three units above the player in the upper half, below otherwise. The loops keep
                // the room-local y between 2 and 8. For example, player y=4 gives 1, which rises
                // to 2.
                if(player.transform.position.y%11>5f){ 
                    wallmasterPosY = player.transform.position.y+3;
                }else{
                    wallmasterPosY = player.transform.position.y-3;
                }
                // For loop to spawn the wallmaster within board in the events the player is adjacent the bottom or top walls
                for(;wallmasterPosY%11<2;wallmasterPosY++){
                }
                for(;wallmasterPosY%11>8;wallmasterPosY--){
                }
            }else if(transform.position.x%16==13){ //If an enemy is spawning on the right wall
                wmm.setDirection(Direction.RIGHT);
                wallmasterPosX = transform.position.x+1;
                if(player.transform.position.y%11>5f){ 
                    wallmasterPosY = player.transform.position.y+3;
                }else{
                    wallmasterPosY = player.transform.position.y-3;
                }
                // For loop to spawn the wallmaster within board in the events the player is adjacent the bottom or top walls
                for(;wallmasterPosY%11<2;wallmasterPosY++){
                }
                for(;wallmasterPosY%11>8;wallmasterPosY--){
                }
            }else if(transform.position.y%11==8){ // If an enemy is spawning on the upper wall
                wmm.setDirection(Direction.UP);
                wallmasterPosY = transform.position.y+1;
                // Three units right of the player past x 7.5 within the room, left otherwise. The
                // loops keep the local x between 2 and 13.
                if(player.transform.position.x%16>8-0.5){ 
                    wallmasterPosX = player.transform.position.x+3;
                }else{
                    wallmasterPosX = player.transform.position.x-3;
                }
                // For loop to spawn the wallmaster within board in the events the player is adjacent the left or right walls
                for(;wallmasterPosX%16<2;wallmasterPosX++){
                }
                for(;wallmasterPosX%16>13;wallmasterPosX--){
                }
            }else if(transform.position.y%11==2){ // If an enemy is spawning on the lower
                wmm.setDirection(Direction.DOWN);
                wallmasterPosY = transform.position.y-1;
                if(player.transform.position.x%16>8-0.5){ 
                    wallmasterPosX = player.transform.position.x+3;
                }else{
                    wallmasterPosX = player.transform.position.x-3;
                }
                // For loop to spawn the wallmaster within board in the events the player is adjacent the left or right walls
                for(;wallmasterPosX%16<2;wallmasterPosX++){
                }
                for(;wallmasterPosX%16>13;wallmasterPosX--){
                }
            }

            //Calls a second time wait from a different position on the board
            StartCoroutine(WaitDeltaSeconds(2.5f, new Vector3(wallmasterPosX, wallmasterPosY, 0)));
        }
    }
    

    IEnumerator WaitDeltaSeconds(float delta, Vector3 wallmasterPos){
        // This waits a frame only when no player was found.
        if(player==null)
            yield return null;

        Debug.Log("Left");

        isSpawning=true; // Now spawning the wallmaster
        
        //Instantiate a wallmaster on the board
        Instantiate(wallmaster_prefab, wallmasterPos, Quaternion.identity);
        
        
        yield return new WaitForSeconds(delta);
        isSpawning=false; // You can now spawn another wallmaster
        
       

    }
}
