/*
 * Boomerang throw: flies a boomerang prefab from the holder toward a point boomerangRange away in
 * the facing direction and stops early when its HitDetector reports a hit. If it reached the end
 * without hitting, it hovers for a short pause. It then flies back to the holder's current
 * position and is removed after a catch animation, spinning by a fixed angle every frame
 * throughout. GameController.instance.isAttacking stays true from the throw until the boomerang is
 * destroyed, blocking other attacks that check the flag.
 */
using System.Collections;
using UnityEngine;

public class Boomerang : Weapon
{
    [SerializeField] private float boomerangRange = 5f;
    [SerializeField] private float boomerangLaunchTime = 0.5f;
    [SerializeField] private float boomerangPauseDuration = 0.25f;
    /// <summary>
    /// Degrees added around z each frame, so spin speed follows the frame rate.
    /// </summary>
    [SerializeField] private float boomerangRotation = 25.0f;
    /// <summary>
    /// Computed per throw from the return distance rather than set in the inspector.
    /// </summary>
    private float boomerangReturnTime;
    [SerializeField] private float pickupAnimationDuration = 0.25f;

    public override IEnumerator Attack() {
        Debug.Log("Boomerang Atack!");
        if (GameController.instance.isAttacking) {
            yield break;
        }
        GameController.instance.isAttacking = true;
        // Not yielded, so Attack finishes at once while the throw runs on its own.
        StartCoroutine(ThrowBoomerang());
    }

    private IEnumerator ThrowBoomerang() {
        Vector3 spawnPos = transform.position;
        Vector3 destPos;
        Quaternion rotationAngle;
        if (GameController.instance.facingDirection == Direction.UP) {
            destPos = spawnPos + new Vector3(0, boomerangRange, 0);
            rotationAngle = Quaternion.identity;
        } else if (GameController.instance.facingDirection == Direction.LEFT) {
            destPos = spawnPos + new Vector3(-boomerangRange, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, 90);
        } else if (GameController.instance.facingDirection == Direction.RIGHT) {
            destPos = spawnPos + new Vector3(boomerangRange, 0, 0);
            rotationAngle = Quaternion.Euler(0, 0, -90);
        } else {
            destPos = spawnPos + new Vector3(0, -boomerangRange, 0);
            rotationAngle = Quaternion.Euler(0, 0, 180);
        }
        GameObject boomerang = Instantiate(prefab1, spawnPos, rotationAngle);
        
        // Boomerang going to destination spot.
        Vector3 hitPos = transform.position;
        float initial_time = Time.time;
        // Progress is elapsed time over launch time: 0.25 s into a 0.5 s launch puts the boomerang
        // halfway along the line.
        float progress = (Time.time - initial_time) / boomerangLaunchTime;
        while(progress < 1)
        {
            // Checked before moving, so a hit freezes the boomerang where it touched, and that
            // spot becomes the start of the return.
            if (boomerang.GetComponent<HitDetector>().has_hit) {
                hitPos = boomerang.transform.position;
                break;
            }
            progress = (Time.time - initial_time) / boomerangLaunchTime;
            Vector3 desiredPos = Vector3.Lerp(spawnPos, destPos, progress);
            boomerang.transform.position = desiredPos;
            boomerang.transform.Rotate(0, 0, boomerangRotation);
            yield return null;
        }

        // The pause happens only after a full-distance flight with no hit; a hit makes it return
        // straight away.
        if (!boomerang.GetComponent<HitDetector>().has_hit) {
            hitPos = boomerang.transform.position;
            initial_time = Time.time;
            progress = (Time.time - initial_time) / boomerangPauseDuration;
            while (progress < 1) {
                progress = (Time.time - initial_time) / boomerangPauseDuration;
                boomerang.transform.Rotate(0, 0, boomerangRotation);
                yield return null;
            }
        }

        // Boomerang is coming back.
        boomerangReturnTime = Vector3.Distance(transform.position, hitPos) / 10.0f;
        initial_time = Time.time;
        // Return speed is fixed at 10 units per second: from 5 units away the return takes 0.5 s.
        progress = (Time.time - initial_time) / boomerangReturnTime;
        while(progress < 1)
        {
            progress = (Time.time - initial_time) / boomerangReturnTime;
            // The end point is re-read every frame, so the boomerang follows a moving holder while
            // the duration stays fixed from the starting distance.
            Vector3 desiredPos = Vector3.Lerp(hitPos, transform.position, progress);
            boomerang.transform.position = desiredPos;
            boomerang.transform.Rotate(0, 0, boomerangRotation);
            yield return null;
        }

        // Character reaches out to catch boomerang, delete boomerang.
        GameController.instance.triggerAttackAnimation();
        // The catch animation is triggered just before this wait; the flag clears only after
        // pickupAnimationDuration.
        yield return new WaitForSeconds(pickupAnimationDuration);
        Destroy(boomerang);
        GameController.instance.isAttacking = false;
    }
}
