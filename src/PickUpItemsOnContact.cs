/*
 * Collects pickups that the attached object touches and credits them to the object tagged
 * "Player". Depending on the tag, a pickup adds to the player's inventory, unlocks a weapon
 * through the player's WeaponManager, or restores one health, and the pickup object is destroyed.
 */
using UnityEngine;

/// <summary>
/// Unity raises trigger events only when a Rigidbody is involved; the attribute makes Unity add one
/// to this object.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PickUpItemsOnContact : MonoBehaviour {
    private GameObject player;
    private Inventory inventory;
    private HasHealth health;

    void Start() {
        // Looked up once; a player must already exist when this starts.
        player = GameObject.FindGameObjectWithTag("Player");
        inventory = player.GetComponent<Inventory>();
        health = player.GetComponent<HasHealth>();
    }

    void OnTriggerEnter(Collider other) {
        // Pickups are ignored unless Start found an Inventory on the player.
        if (inventory != null) {
            if (other.gameObject.CompareTag("rupee")) {
                inventory.AddRupees(1);
                Destroy(other.gameObject);
            }
            if (other.gameObject.CompareTag("bomb")) {
                // A bomb pickup grants four bombs as well as unlocking the bomb weapon.
                inventory.AddBombs(4);
                player.GetComponent<WeaponManager>().PickUpBomb();
                Destroy(other.gameObject);
            }
            if (other.gameObject.CompareTag("bow_item")) {
                player.GetComponent<WeaponManager>().PickUpBow();
                Destroy(other.gameObject);
            }
            if (other.gameObject.CompareTag("boomerang_item")) {
                player.GetComponent<WeaponManager>().PickUpBoomerang();
                Destroy(other.gameObject);
            }
            if (other.gameObject.CompareTag("laser_item")) {
                player.GetComponent<WeaponManager>().PickUpLaser();
                Destroy(other.gameObject);
            }
            if (other.gameObject.CompareTag("key")) {
                inventory.AddKeys(1);
                Destroy(other.gameObject);
            }
            if (other.gameObject.CompareTag("heart")) {
                health.AlterHealth(1f);
                Destroy(other.gameObject);
            }
        }
    }
}
