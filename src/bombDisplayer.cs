/*
 * Each frame writes the inventory's bomb count into the attached UI Text as "X" plus the number,
 * such as "X4", once both references are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class bombDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component; 

    void Start(){
        this.text_component = GetComponent<Text>();
    }

    void Update()
    {
        if (inventory != null && text_component != null)
        {
             this.text_component.text = "X" + inventory.GetBombs().ToString();
        }
    }
}
