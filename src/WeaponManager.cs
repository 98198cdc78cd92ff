/*
 * Manages the player's weapons: one main weapon created at start, and a queue of sub weapons whose
 * front item is the one that fires. Each weapon is added as a component on this object and set up
 * through Obtain with its prefabs and icon. Each frame, Update reads input only while
 * GameController reports no attack in progress. It then starts the attack coroutine of the main
 * weapon or the front sub weapon, or rotates the queue. The pick-up methods add weapons to the
 * back of the queue and keep the sub-weapon slot showing the front one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum Direction {UP, DOWN, LEFT, RIGHT}
public class WeaponManager : MonoBehaviour
{
    
    // Prefabs
    [SerializeField]
    public GameObject swordPrefab;
    [SerializeField]
    public GameObject specialSwordPrefab;
    [SerializeField]
    public GameObject blastPrefab;
    [SerializeField]
    public GameObject arrowPrefab;
    [SerializeField]
    public GameObject boomerangPrefab;
    [SerializeField]
    public GameObject bombPrefab;
    [SerializeField]
    public GameObject dustPrefab;
    [SerializeField]
    public GameObject gunPrefab;
    [SerializeField]
    public GameObject orbPrefab;
    [SerializeField]
    public GameObject laserPrefab;
    
    // UI
    [SerializeField]
    public Image mainWeaponSlot;
    [SerializeField]
    public Image subWeaponSlot;

    // Sprites
    [SerializeField]
    public Sprite swordImage;
    [SerializeField]
    public Sprite bowImage;
    [SerializeField]
    public Sprite boomerangImage;
    [SerializeField]
    public Sprite laserImage;
    [SerializeField]
    public Sprite bombImage;


    private Weapon mainWeapon;
    /// <summary>
    /// The front of this queue is the active sub weapon, and its icon is what subWeaponSlot shows.
    /// </summary>
    private Queue<Weapon> subWeapons;
    /// <summary>
    /// Once this is true, later bomb pickups add no second Bomb and only play the collection sound.
    /// </summary>
    private bool HasPickedUpBomb;
    private Animator animator;

    /// <summary>
    /// The pick-up methods and Update use subWeapons, so they depend on this having run first to
    /// create the queue.
    /// </summary>
    void Start()
    {
        animator = GetComponent<Animator>();
        mainWeapon = gameObject.AddComponent<Sword>();
        mainWeapon.Obtain(swordPrefab, specialSwordPrefab, blastPrefab, swordImage);
        // Show the register weapon UI.
        mainWeaponSlot.color = Color.white;
        mainWeaponSlot.sprite = swordImage;
        
        subWeapons = new Queue<Weapon>();
    }
    // Update is called once per frame
    void Update()
    {
        if (!GameController.instance.isAttacking)
        {
            if (Input.GetButtonDown("Fire1")) {
                GameController.instance.triggerAttackAnimation();
                StartCoroutine(mainWeapon.Attack());
            }
            // Peek leaves the weapon in the queue, and the Count check avoids calling Peek on an
            // empty queue.
            if (Input.GetButtonDown("Fire2") && subWeapons.Count > 0) {
                GameController.instance.triggerAttackAnimation();
                StartCoroutine(subWeapons.Peek().Attack());
            }
            if (Input.GetKeyDown(KeyCode.Space)) {
                SwapSubWeapon();
            }
        }
    }

    public void PickUpBow()
    {
        // A new weapon goes to the back of the queue, so it only becomes the shown front weapon
        // when the queue was empty.
        if (subWeapons.Count == 0) {
            subWeaponSlot.color = Color.white;
            subWeaponSlot.sprite = bowImage;
        }
        // Every call adds a new component, so picking up a bow twice puts two Bow entries in the
        // queue.
        Weapon bow = gameObject.AddComponent<Bow>();
        
        bow.Obtain(arrowPrefab, bowImage);
        subWeapons.Enqueue(bow);
        AudioSource.PlayClipAtPoint(AudioManager.instance.new_item_sound_clip, Camera.main.transform.position);
    }
    public void PickUpBoomerang()
    {
        if (subWeapons.Count == 0) {
            subWeaponSlot.color = Color.white;
            subWeaponSlot.sprite = boomerangImage;
        }
        Weapon boomerang = gameObject.AddComponent<Boomerang>();
        boomerang.Obtain(boomerangPrefab, boomerangImage);
        subWeapons.Enqueue(boomerang);
        AudioSource.PlayClipAtPoint(AudioManager.instance.new_item_sound_clip, Camera.main.transform.position);
    }

    public void PickUpLaser()
    {
        if (subWeapons.Count == 0) {
            subWeaponSlot.color = Color.white;
            subWeaponSlot.sprite = laserImage;
        }
        Weapon laser = gameObject.AddComponent<Laser>();
        laser.Obtain(gunPrefab, orbPrefab, laserPrefab, laserImage);
        subWeapons.Enqueue(laser);
        AudioSource.PlayClipAtPoint(AudioManager.instance.new_item_sound_clip, Camera.main.transform.position);
    }

    public void PickUpBomb()
    {
        if (!HasPickedUpBomb){
            HasPickedUpBomb = true;
            if (subWeapons.Count == 0) {
                subWeaponSlot.color = Color.white;
                subWeaponSlot.sprite = bombImage;
            }
            Weapon bomb = gameObject.AddComponent<Bomb>();
            bomb.Obtain(bombPrefab, dustPrefab, bombImage);
            subWeapons.Enqueue(bomb);
            AudioSource.PlayClipAtPoint(AudioManager.instance.new_item_sound_clip, Camera.main.transform.position);

        }else{
            AudioSource.PlayClipAtPoint(AudioManager.instance.bomb_collection_sound_clip, Camera.main.transform.position);

        }


    }

    public void SwapSubWeapon()
    {
        // With zero or one weapons, rotating would change nothing. For example, [Bow, Laser, Bomb]
        // becomes [Laser, Bomb, Bow], and the slot then shows the laser icon.
        if(subWeapons.Count > 1) {
            Debug.Log("Swap Sub Weapon");
            Weapon swapWeapon = subWeapons.Dequeue();
            subWeapons.Enqueue(swapWeapon);
            subWeaponSlot.sprite = subWeapons.Peek().weaponImage;
        }
    }
}
