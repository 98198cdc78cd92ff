using UnityEngine;

[RequireComponent(typeof(MovableBlock))]

public class OldManRoomTrigger : MonoBehaviour
{
    public GameObject specialDoor; //Game object door spawns into the old mans room
    
    private MovableBlock block; //Checks when the block has been pushed
    void Start()
    {
        block=GetComponent<MovableBlock>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Once the block is pushed, the special door is removed for good.
        if(block.pushed==true)
        {
            OpenSpecialDoor();
        }
    }
    
    void OpenSpecialDoor() //Destroys the door previously existing in the game
    {
        Destroy(specialDoor);
    }
}
