/*
 * Base weapon component on the player: holds up to three prefabs and an icon, set through Obtain.
 * On Start it fetches the Inventory, Animator, HasHealth and movement components from the same
 * object, for subclasses to use in their Attack coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GameObject prefab1;
    public GameObject prefab2;
    public GameObject prefab3;
    public Sprite weaponImage;
    public Inventory inventory;
    public Animator animator;
    public HasHealth player_health;
    public ArrowKeyMovement movement;

    void Start() {
        inventory = GetComponent<Inventory>();
        animator = GetComponent<Animator>();
        player_health = GetComponent<HasHealth>();
        movement = GetComponent<ArrowKeyMovement>();
    }

    /// <summary>
    /// Subclasses override this; the base version only logs and waits one frame.
    /// </summary>
    public virtual IEnumerator Attack() {
        Debug.Log("Default Weapon Attack");
        yield return null;
    }

    /// <summary>
    /// Each overload fills prefab slots in order; slots it does not take keep their earlier values.
    /// </summary>
    public void Obtain(GameObject prefab, Sprite image) {
        prefab1 = prefab;
        weaponImage = image;
    }

    public void Obtain(GameObject wprefab, GameObject sprefab, Sprite image) {
        prefab1 = wprefab;
        prefab2 = sprefab;
        weaponImage = image;
    }

    public void Obtain(GameObject wprefab, GameObject oprefab, GameObject lprefab, Sprite image) {
        prefab1 = wprefab;
        prefab2 = oprefab;
        prefab3 = lprefab;
        weaponImage = image;
    }
}
