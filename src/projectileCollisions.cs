using UnityEngine;

public class projectileCollisions : MonoBehaviour
{
    public GameObject boss;

    // Update is called once per frame
    void Update()
    {
        destroyOnAquamentusDeath(); //Destroys the projectile if the boss has been killed
    }
    
    //When the projectile hits the wall and wall colliders, the projectile disappears
    void OnTriggerEnter(Collider other){
        //Check if the projectile is in the middle of the board, so the projectile wont destroy when hitting the secret hole
        if(other.gameObject.CompareTag("wall")){
            // This gives the room-local point on a 16 by 11 grid. Only wall contacts within 1.5
            // units of a room edge destroy the projectile. For example, local x=0.5 destroys it,
            // while x=7, y=5 does not.
            Vector3 closestPoint = other.ClosestPoint(transform.position);
            var xPos= closestPoint.x%16;
            var yPos = closestPoint.y%11;

            if(xPos%16 <= 1.5 || xPos%16 >= 13.5 || yPos%11 <= 1.5 || yPos%11 >= 8.5){
                Destroy(this.gameObject);
            }
        }else if(other.gameObject.CompareTag("Player")){
            Destroy(this.gameObject);
        }
    }

    void destroyOnAquamentusDeath(){
        //Destroys the projectile once the boss has been killed
        if(!transform.parent.GetChild(0).gameObject.activeInHierarchy){
            Debug.Log("NULL");
            Destroy(gameObject);
        }
    }
}
