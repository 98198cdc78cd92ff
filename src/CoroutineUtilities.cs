using System.Collections;
using UnityEngine;

public static class CoroutineUtilities
{
    // Moves the target in a straight line over duration seconds, ending exactly on to. It stops if
    // the target is destroyed on the way.
    public static IEnumerator MoveObjectOverTime(Transform target, Vector3 from, Vector3 to, float duration)
    {
        float initial_time = Time.time;
        float progress = 0.0f;
        while (progress < 1.0f)
        {
            if (target == null)
            {
                yield break;
            }
            progress = (Time.time - initial_time) / duration;
            target.position = Vector3.Lerp(from, to, progress);
            yield return null;
        }

        if (target != null)
        {
            target.position = to;
        }
    }

    // Pushes the target one unit straight away from the hit point, along the axis where the gap is
    // larger, so it stays on the grid. A wall or water within that unit holds the target in place.
    public static void Knockback(Vector3 hitPoint, Transform target)
    {
        Vector3 away = target.position - hitPoint;
        Vector3 step;
        if (Mathf.Abs(away.x) >= Mathf.Abs(away.y))
        {
            step = new Vector3(away.x > 0f ? 1.0f : -1.0f, 0.0f, 0.0f);
        }
        else
        {
            step = new Vector3(0.0f, away.y > 0f ? 1.0f : -1.0f, 0.0f);
        }

        foreach (RaycastHit hit in Physics.RaycastAll(target.position, step, 1.0f))
        {
            if (hit.collider.CompareTag("wall") || hit.collider.CompareTag("water"))
            {
                return;
            }
        }
        target.position += step;
    }
}
