using System.Collections;
using UnityEngine;

public class Door : MonoBehaviour
{
    /// <summary>
    /// True while the player is carried to the next room. roomEnemies hides the old room's enemies
    /// while it is set and shows the new room's once it is cleared.
    /// </summary>
    public static bool roomTransition;

    [SerializeField] private float transitionTime = 1.0f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !roomTransition)
        {
            StartCoroutine(MoveToNextRoom(other.gameObject));
        }
    }

    private IEnumerator MoveToNextRoom(GameObject player)
    {
        roomTransition = true;
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;

        // Rooms are 16 units wide and 11 tall. The player lands two units past the doorway's far
        // side, on the next room's floor.
        Vector3 playerEnd = player.transform.position;
        Vector3 roomOffset;
        if (GameController.instance.facingDirection == Direction.LEFT)
        {
            roomOffset = new Vector3(-16.0f, 0.0f, 0.0f);
            playerEnd.x = transform.position.x - 4.0f;
        }
        else if (GameController.instance.facingDirection == Direction.RIGHT)
        {
            roomOffset = new Vector3(16.0f, 0.0f, 0.0f);
            playerEnd.x = transform.position.x + 4.0f;
        }
        else if (GameController.instance.facingDirection == Direction.UP)
        {
            roomOffset = new Vector3(0.0f, 11.0f, 0.0f);
            playerEnd.y = transform.position.y + 4.0f;
        }
        else
        {
            roomOffset = new Vector3(0.0f, -11.0f, 0.0f);
            playerEnd.y = transform.position.y - 4.0f;
        }

        Transform cameraTransform = Camera.main.transform;
        StartCoroutine(CoroutineUtilities.MoveObjectOverTime(player.transform, player.transform.position, playerEnd, transitionTime));
        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(cameraTransform, cameraTransform.position, cameraTransform.position + roomOffset, transitionTime));

        // The carry set the player's position on every frame, so the controls stay as they are. A
        // player whose movement was turned off meanwhile stands still instead of gliding on.
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        roomTransition = false;
    }
}
