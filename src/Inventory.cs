/*
 * Counts the player's rupees, bombs and keys, each starting at zero. The Add methods add any int,
 * negatives included, with no cap, and the Get methods read the totals back.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    private int rupees = 0;
    private int bombs = 0;
    private int keys = 0;

    public void AddRupees(int num_rupees)
    {
        rupees += num_rupees;
    }

    public int GetRupees()
    {
        return rupees;
    }

    public void AddBombs(int num_bombs)
    {
        bombs += num_bombs;
    }

    public int GetBombs()
    {
        return bombs;
    }

    public void AddKeys(int num_keys)
    {
        keys += num_keys;
    }

    public int GetKeys()
    {
        return keys;
    }
}
