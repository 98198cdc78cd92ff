using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HitDetector : MonoBehaviour
{
    /// <summary>
    /// This flag is set once and never cleared; projectiles poll it each frame and are destroyed
    /// afterwards.
    /// </summary>
    public bool has_hit = false;

    private void OnTriggerEnter(Collider other)
    {
        // Weapon has hit a wall or enemy, stop its movement.
        if (other.gameObject.CompareTag("wall") || other.gameObject.CompareTag("enemy")) {
            has_hit = true;
        }
    }
}
