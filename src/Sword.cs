/*
 * Sword attack: stops the holder and stabs, briefly spawning a sword prefab just in front of the
 * holder in the facing direction. When the player's health is at maximum and no flying sword is
 * out, the stab is followed by a flying sword that travels up to specialRange units, stops on a
 * hit, and bursts into four blasts spreading diagonally from where it stopped. The isAttacking
 * flag and movement are released as soon as the flying sword spawns, so the player can act while
 * it flies. sword_is_flying prevents a second flying sword until the first one ends.
 */
using System.Collections;
using UnityEngine;

public class Sword : Weapon
{
    /// <summary>
    /// Distance in front of the holder where the stab sword appears.
    /// </summary>
    [SerializeField] private float attackRange = 0.7f;
    [SerializeField] private float vertical_offset = 0.05f;         // vertical adjustment of sword when attacking.
    [SerializeField] private float horizontal_offset = 0.1f;        // horizontal adjustmet of sword when attacking.
    [SerializeField] private float specialRange = 20.0f;
    [SerializeField] private float attackDelay = 0.2f;
    [SerializeField] private float specialDelay = 0.1f;
    [SerializeField] private float flying_sword_duration = 1.5f;
    [SerializeField] private float blast_duration = 0.2f;
    [SerializeField] private float blast_range = 1.1f;

    /// <summary>
    /// True from the moment a flying sword spawns until its blast starts.
    /// </summary>
    private bool sword_is_flying = false;

    /// <summary>
    /// Sets the shared flag without first checking it, so every call stabs.
    /// </summary>
    public override IEnumerator Attack() {
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        movement.enabled = false;
        GameController.instance.isAttacking = true;
        AudioSource.PlayClipAtPoint(AudioManager.instance.sword_attack_sound_clip, transform.position);
        // Full health gates the special: at 5 of 5 health the flying sword follows the stab, but
        // at 4 of 5 only the stab runs.
        if (player_health.health == player_health.playerMaxHealth && !sword_is_flying) {
            yield return StartCoroutine(Stab());
            AudioSource.PlayClipAtPoint(AudioManager.instance.sword_special_sound_clip, transform.position);
            yield return new WaitForSeconds(specialDelay);
            // FlyingSword restores movement and the flag itself, so this branch leaves them alone.
            yield return StartCoroutine(FlyingSword());
        } else {
            yield return StartCoroutine(Stab());
            yield return new WaitForSeconds(attackDelay);
            movement.enabled = true;
            GameController.instance.isAttacking = false;
        }
    }

    private IEnumerator Stab() {
        Vector3 swordLoc = transform.position;
        Quaternion rotationAngle;
        if (GameController.instance.facingDirection == Direction.UP) {
            // Up and down shift the sword sideways by horizontal_offset, while left and right
            // lower it by vertical_offset.
            swordLoc += new Vector3(-horizontal_offset, attackRange, 0.0f);
            rotationAngle = Quaternion.identity;
        } else if (GameController.instance.facingDirection == Direction.LEFT) {
            swordLoc += new Vector3(-attackRange, -vertical_offset, 0.0f);
            rotationAngle = Quaternion.Euler(0, 0, 90);
        } else if (GameController.instance.facingDirection == Direction.RIGHT) {
            swordLoc += new Vector3(attackRange, -vertical_offset, 0.0f);
            rotationAngle = Quaternion.Euler(0, 0, -90);
        } else {
            swordLoc += new Vector3(horizontal_offset, -attackRange, 0.0f);
            rotationAngle = Quaternion.Euler(0, 0, 180);
        }
        GameObject sword = Instantiate(prefab1, swordLoc, rotationAngle);
        // Stab waits attackDelay here and the plain branch waits again afterward, so a plain stab
        // locks movement for twice attackDelay, 0.4 s by default.
        yield return new WaitForSeconds(attackDelay);
        Destroy(sword);
    }

    private IEnumerator FlyingSword() {
        movement.enabled = false;
        GameController.instance.isAttacking = true;
        sword_is_flying = true;
        Vector3 spawnPos = transform.position;
        Vector3 destPos;
        Quaternion rotationAngle;
        if (GameController.instance.facingDirection == Direction.UP) {
            destPos = spawnPos + new Vector3(0, specialRange, 0);
            rotationAngle = Quaternion.identity;
        } else if (GameController.instance.facingDirection == Direction.LEFT) {
            destPos = spawnPos + new Vector3(-specialRange, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, 90);
        } else if (GameController.instance.facingDirection == Direction.RIGHT) {
            destPos = spawnPos + new Vector3(specialRange, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, -90);
        } else {
            destPos = spawnPos + new Vector3(0, -specialRange, 0);
            rotationAngle = Quaternion.Euler(0, 0, 180);
        }

        GameObject sword = Instantiate(prefab2, spawnPos, rotationAngle);
        // Released immediately: the projectile keeps flying while the player moves and can attack
        // again.
        movement.enabled = true;
        GameController.instance.isAttacking = false;

        float initial_time = Time.time;
        // With 20 units over 1.5 s, the sword moves about 13.3 units per second.
        float progress = (Time.time - initial_time) / flying_sword_duration;
        while(progress < 1)
        {
            if (sword.GetComponent<HitDetector>().has_hit) {
                break;
            }
            progress = (Time.time - initial_time) / flying_sword_duration;
            Vector3 desiredPos = Vector3.Lerp(spawnPos, destPos, progress);
            if (sword.transform != null) {
                sword.transform.position = desiredPos;
            }
            yield return null;
        }
        // The blast centre is where the sword stopped, either at its hit spot or at the full-range
        // endpoint.
        Vector3 target = sword.transform.position;
        Destroy(sword);
        // Not yielded, so sword_is_flying clears right away, before the blast finishes.
        StartCoroutine(swordBlast(target));
        sword_is_flying = false;
    }

    /// <summary>
    /// Four blasts start at the centre, each flipped 180 degrees around x, y or both, and move
    /// toward their corner targets over blast_duration before all are destroyed.
    /// </summary>
    private IEnumerator swordBlast(Vector3 center) {
        // Creates four blast attacks in each cardinal direction, with the rotation applied so appropriate animation is communicated.
        // Targets sit on the diagonals at blast_range (1.1 units) along each axis from the centre.
        Vector3 top_left_target = center + new Vector3(-blast_range, blast_range, 0);
        Quaternion top_left_rotation = Quaternion.identity;
        Vector3 top_right_target = center + new Vector3(blast_range, blast_range, 0);
        Quaternion top_right_rotation = Quaternion.Euler(0, 180, 0);
        Vector3 bottom_left_target = center + new Vector3(-blast_range, -blast_range, 0);
        Quaternion bottom_left_rotation = Quaternion.Euler(180, 0, 0);
        Vector3 bottom_right_target = center + new Vector3(blast_range, -blast_range, 0);
        Quaternion bottom_right_rotation = Quaternion.Euler(180, 180, 0);

        GameObject blast_top_left = Instantiate(prefab3, center, top_left_rotation);
        GameObject blast_top_right = Instantiate(prefab3, center, top_right_rotation);
        GameObject blast_bot_left = Instantiate(prefab3, center, bottom_left_rotation);
        GameObject blast_bot_right = Instantiate(prefab3, center, bottom_right_rotation);
        // Only the top-left blast also receives a physics push; the others move by position
        // updates alone.
        blast_top_left.GetComponent<Rigidbody>().AddForce(top_left_target - center);

        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / blast_duration;
        while(progress < 1)
        {
            progress = (Time.time - initial_time) / blast_duration;
            // Each frame lerps from the current position, not the start, so the gap shrinks
            // quickly: at progress 0.5 a blast covers half of whatever distance remains.
            Vector3 top_left = Vector3.Lerp(blast_top_left.transform.position, top_left_target, progress);
            Vector3 top_right = Vector3.Lerp(blast_top_right.transform.position, top_right_target, progress);
            Vector3 bot_left = Vector3.Lerp(blast_bot_left.transform.position, bottom_left_target, progress);
            Vector3 bot_right = Vector3.Lerp(blast_bot_right.transform.position, bottom_right_target, progress);
            blast_top_left.transform.position = top_left;
            blast_top_right.transform.position = top_right;
            blast_bot_left.transform.position = bot_left;
            blast_bot_right.transform.position = bot_right;
            yield return null;
        }

        Destroy(blast_top_left);
        Destroy(blast_top_right);
        Destroy(blast_bot_left);
        Destroy(blast_bot_right);
    }
}
