using UnityEngine;

public class dealsDamage : MonoBehaviour
{
    // Half a heart unless the scene sets another amount.
    public float damageToDeal = 0.5f;
}
