using System.Collections;
using UnityEngine;

public class Laser : Weapon
{
    [SerializeField] private float min_hold_duration = 0.3f;       // How many seconds until we can fire our beam.
    [SerializeField] private float max_hold_duration = 1.5f;       // How many seconds until beam has max range.
    [SerializeField] private float max_laser_range = 12f;
    [SerializeField] private float laser_width = 0.5f;
    [SerializeField] private float laser_duration = 0.33f;         // How quickly the laser range increases from 0.
    [SerializeField] private float orb_offset = 0.6f;              // Distance, in units, that orb is from gun.
    [SerializeField] private float gun_hold_offset = 0.7f;          // Distance, in units, that gun is held distance from character.
    [SerializeField] private float vertical_offset = 0.05f;
    [SerializeField] private float horizontal_offset = 0.1f;

    public static Vector3 laserEndpoint;
    private float hold_duration;
    private GameObject gun;
    private GameObject orb;
    private GameObject laser;

    public override IEnumerator Attack() {
        if (GameController.instance.isAttacking) {
            yield break;
        }
        GameController.instance.isAttacking = true;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        movement.enabled = false;
        SummonGun();    // Character holds up weapon, spawn weapon and orb objects.

        hold_duration = 0;
        // Wait until the user stops holding down the attack button.
        while(!Input.GetButtonUp("Fire2")) {
            hold_duration += Time.deltaTime;
            yield return null;
        }
        ShootLaser();
        yield break;        // Cannot perform any actions until the laser is finished.
    }

    private void SummonGun() {
        Vector3 gunPos = transform.position;
        Vector3 orbPos;
        Quaternion rotationAngle;
        if (GameController.instance.facingDirection == Direction.UP) {
            animator.SetTrigger("attack_up");
            gunPos += new Vector3(-horizontal_offset, gun_hold_offset, 0.0f);
            orbPos = gunPos + new Vector3(0, orb_offset, 0);
            rotationAngle = Quaternion.identity;
        } else if (GameController.instance.facingDirection == Direction.LEFT) {
            animator.SetTrigger("attack_left");
            gunPos += new Vector3(-gun_hold_offset, -vertical_offset, 0.0f);
            orbPos = gunPos + new Vector3(-orb_offset, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, 90);
        } else if (GameController.instance.facingDirection == Direction.RIGHT) {
            animator.SetTrigger("attack_right");
            gunPos += new Vector3(gun_hold_offset, -vertical_offset, 0.0f);
            orbPos = gunPos + new Vector3(orb_offset, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, -90);
        } else {
            animator.SetTrigger("attack_down");
            gunPos += new Vector3(horizontal_offset, -gun_hold_offset, 0.0f);
            orbPos = gunPos + new Vector3(0, -orb_offset, 0);
            rotationAngle = Quaternion.Euler(0, 0, 180);
        }

        gun = Instantiate(prefab1, gunPos, rotationAngle);
        orb = Instantiate(prefab2, orbPos, Quaternion.identity); 
    }

    // Launches a straight-line laser that stretches over time, damaging all enemies who are in its path.
    private void ShootLaser() {
        // A release sooner than min_hold_duration cancels the shot, removing the gun and orb and
        // restoring control.
        if (hold_duration < min_hold_duration) {
            DestroyObjects();
            movement.enabled = true;
            GameController.instance.isAttacking = false;
            return;
        }

        // The laser prefab points along +X, so these rotations differ from the gun's rotations for
        // the same direction.
        Quaternion rotationAngle;
        if (GameController.instance.facingDirection == Direction.UP) {
            rotationAngle = Quaternion.Euler(0, 0, 90);
        } else if (GameController.instance.facingDirection == Direction.LEFT) {
            rotationAngle = Quaternion.Euler(0, 0, 180);
        } else if (GameController.instance.facingDirection == Direction.RIGHT) {
            rotationAngle = Quaternion.identity;
        } else {
            rotationAngle = Quaternion.Euler(0, 0, -90);
        }

        laser = Instantiate(prefab3, orb.transform.position, rotationAngle);
        StartCoroutine(StretchLaserOverTime(laser.transform));
    }

    private IEnumerator StretchLaserOverTime(Transform target) {
        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / laser_duration;

        // The longer the player holds down the laser button, the further the laser could reach.
        float scale = Mathf.Min(hold_duration, max_hold_duration) / max_hold_duration;
        float desired_length = max_laser_range * scale;
        Vector3 laser_range = new Vector3(desired_length, laser_width, 1.0f);
        laserEndpoint = laser_range;

        // Enables the script responsible for gradually stretching out the laser.
        followLaser.shootingLaser = true;
        yield return null;
        followLaser.shootingLaser = false;

        while(progress < 1)
        {
            progress = (Time.time - initial_time) / laser_duration;
            // The Lerp starts from the current scale each frame, so growth eases in and does not
            // follow a straight line.
            Vector3 scale_level = Vector3.Lerp(laser.transform.localScale, laser_range, progress);
            if (target != null) {
                target.localScale = scale_level;
            }
            yield return null;
        }

        // The full length is set after the loop because progress may stop just short of 1.
        if (target != null) {
            target.localScale = laser_range;
        }
        DestroyObjects();
        movement.enabled = true;
        GameController.instance.isAttacking = false;
    }

    private void DestroyObjects() {
        Destroy(gun);
        Destroy(orb);
        Destroy(laser);
    }
}
