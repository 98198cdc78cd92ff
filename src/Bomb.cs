/*
 * Bomb attack: spends one bomb, places the bomb prefab at the holder's position, waits a fixed
 * delay, then removes it, briefly shows a cluster of dust clouds and damages every non-player
 * object with health in range. GameController.instance.isAttacking is set on entry and cleared
 * only at the end of placeBomb, so other attacks that check the flag cannot start while a bomb is
 * ticking.
 */
using System.Collections;
using UnityEngine;

public class Bomb : Weapon
{
    /// <summary>
    /// Health removed from each object caught in the blast; passed to AlterHealth as a negative
    /// amount.
    /// </summary>
    [SerializeField] private int bombDamage = 4;
    /// <summary>
    /// Seconds between placing the bomb and the explosion.
    /// </summary>
    [SerializeField] private float bombExplosionDelay = 1f;
    /// <summary>
    /// Blast radius in world units; an object must be strictly closer, so with 2 an enemy exactly 2
    /// units away is unharmed.
    /// </summary>
    [SerializeField] private float explosionRange = 2f;

    public override IEnumerator Attack() {
        // Refuses to start while another attack runs or when no bombs remain; no bomb is spent in
        // that case.
        if (GameController.instance.isAttacking || inventory.GetBombs() == 0) {
            yield break;
        }
        GameController.instance.isAttacking = true;
        // Spent before placement, so the count already reflects this bomb during the fuse delay.
        inventory.AddBombs(-1);
        yield return StartCoroutine(placeBomb());

    }

    private IEnumerator placeBomb() {
        // Captured once, so the blast happens where the bomb was placed even if the player walks
        // away during the delay.
        Vector3 spawnPos = transform.position;
        GameObject bomb = Instantiate(prefab1, spawnPos, Quaternion.identity);
        AudioSource.PlayClipAtPoint(AudioManager.instance.bomb_place_sound_clip, transform.position);
        yield return new WaitForSeconds(bombExplosionDelay);
        Destroy(bomb);
        // Started as its own coroutine, so damage below applies immediately instead of after the
        // 0.1 s cloud display.
        StartCoroutine(SpawnDustClouds(spawnPos));
        DamageNearbyEnemies(spawnPos);
        AudioSource.PlayClipAtPoint(AudioManager.instance.bomb_blow_sound_clip, transform.position);
        GameController.instance.isAttacking = false;
    }

    private void DamageNearbyEnemies(Vector3 bombPos) {
        // Scans every HasHealth in the scene, including the player, who is then skipped by tag.
        HasHealth[] enemies = FindObjectsOfType<HasHealth>();
        Debug.Log(enemies + " : " + enemies.Length);
        for (int i = 0; i < enemies.Length; ++i) {
            if (!enemies[i].CompareTag("Player")) {
                float distance = Vector3.Distance(enemies[i].transform.position, bombPos);
                Debug.Log(enemies[i].name + " : " + distance);
                if (distance < explosionRange) {
                    enemies[i].AlterHealth(-bombDamage);
                }
            }
        }
    }

    /// <summary>
    /// Seven clouds: the centre, one unit left and right, and four half a unit sideways at one unit
    /// above and below; all are removed together after 0.1 s.
    /// </summary>
    private IEnumerator SpawnDustClouds(Vector3 bombPos) {
        Vector3 pos1 = bombPos;
        Vector3 pos2 = pos1 + new Vector3(-1, 0, 0);
        Vector3 pos3 = pos1 + new Vector3(1, 0, 0);
        Vector3 pos4 = pos1 + new Vector3(-0.5f, 1, 0);
        Vector3 pos5 = pos1 + new Vector3(0.5f, 1, 0);
        Vector3 pos6 = pos1 + new Vector3(-0.5f, -1, 0);
        Vector3 pos7 = pos1 + new Vector3(0.5f, -1, 0);

        GameObject dustCloud1 = Instantiate(prefab2, pos1, Quaternion.identity);
        GameObject dustCloud2 = Instantiate(prefab2, pos2, Quaternion.identity);
        GameObject dustCloud3 = Instantiate(prefab2, pos3, Quaternion.identity);
        GameObject dustCloud4 = Instantiate(prefab2, pos4, Quaternion.identity);
        GameObject dustCloud5 = Instantiate(prefab2, pos5, Quaternion.identity);
        GameObject dustCloud6 = Instantiate(prefab2, pos6, Quaternion.identity);
        GameObject dustCloud7 = Instantiate(prefab2, pos7, Quaternion.identity);

        yield return new WaitForSeconds(0.1f);

        Destroy(dustCloud1);
        Destroy(dustCloud2);
        Destroy(dustCloud3);
        Destroy(dustCloud4);
        Destroy(dustCloud5);
        Destroy(dustCloud6);
        Destroy(dustCloud7);
    }
}
