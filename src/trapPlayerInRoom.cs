using UnityEngine;

//This class locks the player in the room until the room's enemies have been cleared
public class trapPlayerInRoom : MonoBehaviour
{
    public GameObject trappedDoor;  

    //Remove the trapped door only if the room has been cleared
    private GameObject clone;

    private void Update()
    {
        // The door is removed once the child roomEnemies counts no living enemies.
        if(GetComponentInChildren<roomEnemies>().getNumEnemiesAlive()<=0 && clone!=null){
            Destroy(clone);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only one trapping door exists at a time. It needs a sibling named "Door To Be Locked",
        // which also gives its position.
        if(other.gameObject.CompareTag("Player") && clone==null && transform.parent.Find("Door To Be Locked")!=null)
        {
            Vector3 doorPosition = transform.parent.Find("Door To Be Locked").gameObject.transform.position;
            clone=Instantiate(trappedDoor, doorPosition, Quaternion.identity); //Draws the new door trapping the player in the room to prevent them
            clone.transform.parent=transform; //Parents the door to this room
        }
    }
}
