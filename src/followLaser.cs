using UnityEngine;

public class followLaser : MonoBehaviour
{
    /// <summary>
    /// Set by Laser for one frame when the beam starts to stretch.
    /// </summary>
    public static bool shootingLaser;

    private Vector3 startPoint;
    private bool following;

    // Update is called once per frame
    void Update()
    {
        if (shootingLaser && !following)
        {
            // The beam spawns on the orb, which stays its back end.
            startPoint = transform.position;
            following = true;
        }

        // The beam is centred on its transform, so it sits half its length ahead of the orb.
        if (following)
        {
            transform.position = startPoint + transform.rotation * Vector3.right * (transform.localScale.x / 2.0f);
        }
    }
}
