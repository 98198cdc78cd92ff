/*
 * Each frame shows the inventory's key count in the attached UI Text, with an "X" prefix up to 99,
 * such as "X3", and as the bare number above 99.
 */
using UnityEngine;
using UnityEngine.UI;

public class keyDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component; 

    void Start(){
        this.text_component = GetComponent<Text>();
    }

    void Update()
    {
        if(inventory.GetKeys()>99){
            this.text_component.text = inventory.GetKeys().ToString();
        }else{
            this.text_component.text = "X" + inventory.GetKeys().ToString();
        }
    }
}
