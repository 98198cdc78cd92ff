/*
 * Shows the assigned Text object when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

public class OldManRoom : MonoBehaviour
{
    public GameObject Text;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            Text.SetActive(true);
        }
    }
}
