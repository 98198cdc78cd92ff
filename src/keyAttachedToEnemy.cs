using UnityEngine;

/// <summary>
/// Empty component: Start and Update do nothing, so attaching it changes nothing per frame.
/// </summary>
public class keyAttachedToEnemy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
