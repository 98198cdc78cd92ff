/*
 * Shows the inventory's rupee count in the attached UI Text every frame, prefixed with "X" up to
 * 99, such as "X42", and as the bare number above that, such as "150".
 */
using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component; 

    void Start()
    {
        this.text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inventory.GetRupees() > 99) {
            this.text_component.text = inventory.GetRupees().ToString();
        } else {
            this.text_component.text = "X" + inventory.GetRupees().ToString();
        }
    }
}
