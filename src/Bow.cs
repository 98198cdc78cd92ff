/*
 * Bow shot: costs one rupee and stops the holder with movement disabled, then moves an arrow
 * prefab in a straight line arrowRange units in the facing direction over arrowDuration seconds.
 * The arrow is removed early when its HitDetector reports a hit. After a short cooldown, movement
 * returns and the shared isAttacking flag clears.
 */
using System.Collections;
using UnityEngine;

public class Bow : Weapon
{
    [SerializeField] private float arrowRange = 15f;
    /// <summary>
    /// Seconds to cover the full range; 15 units in 0.7 s is about 21 units per second.
    /// </summary>
    [SerializeField] private float arrowDuration = 0.7f;
    [SerializeField] private float attackCooldown = 0.2f;

    public override IEnumerator Attack() {
        // Arrows are paid for with rupees; with none, or while another attack runs, nothing
        // happens.
        if (GameController.instance.isAttacking || inventory.GetRupees() == 0) {
            yield break;
        }
        GameController.instance.isAttacking = true;
        inventory.AddRupees(-1);
        // Zeroing velocity keeps the holder from sliding while movement input is off.
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        movement.enabled = false;
        StartCoroutine(ShootArrow());
    }

    private IEnumerator ShootArrow() {
        Vector3 spawnPos = transform.position;
        Vector3 destPos;
        Quaternion rotationAngle;
        if (GameController.instance.facingDirection == Direction.UP) {
            destPos = spawnPos + new Vector3(0, arrowRange, 0);
            rotationAngle = Quaternion.identity;
        } else if (GameController.instance.facingDirection == Direction.LEFT) {
            destPos = spawnPos + new Vector3(-arrowRange, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, 90);
        } else if (GameController.instance.facingDirection == Direction.RIGHT) {
            destPos = spawnPos + new Vector3(arrowRange, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, -90);
        } else {
            destPos = spawnPos + new Vector3(0, -arrowRange, 0);
            rotationAngle = Quaternion.Euler(0, 0, 180);
        }

        GameObject arrow = Instantiate(prefab1, spawnPos, rotationAngle);

        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / arrowDuration;
        while (progress < 1)
        {
            if (arrow.GetComponent<HitDetector>().has_hit) {
                break;
            }
            progress = (Time.time - initial_time) / arrowDuration;
            Vector3 desiredPos = Vector3.Lerp(spawnPos, destPos, progress);
            if (arrow.transform != null) {
                arrow.transform.position = desiredPos;
            }
            yield return null;
        }

        Destroy(arrow);
        // The cooldown runs after the arrow is gone, keeping the player frozen a little longer.
        yield return new WaitForSeconds(attackCooldown);
        movement.enabled = true;
        GameController.instance.isAttacking = false;
    }
}
