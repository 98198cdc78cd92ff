using UnityEngine;

public class Cheat : MonoBehaviour
{
    /// <summary>
    /// While on, enemies and wallmasters ignore the player.
    /// </summary>
    public static bool godMode;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            godMode = !godMode;
            Debug.Log("God mode: " + godMode);
        }
    }
}
