using UnityEngine;

public class PickupDropC : MonoBehaviour
{
    public GameObject heart;
    public GameObject rupee;
    [SerializeField]
    private float heartDropRate = 0.33f; //Chance the enemy drops a heart
    [SerializeField]
    private float rupeeDropRate = 0.33f; //Chance the enemy drops a rupee

    //Randomly drops an item from the elemy using their dropRate variable
    public void dropItem(){
        // A roll up to 0.33 gives a heart, up to 0.66 a rupee, and above 0.66 nothing drops.
        float randomNum = Random.Range(0.0f, 1.0f);
        if(randomNum <= heartDropRate){
            Instantiate(heart, transform.position, transform.rotation);
        }else if(randomNum >= heartDropRate && randomNum <= heartDropRate + rupeeDropRate){
            Instantiate(rupee, transform.position, transform.rotation);
        }
    }
}
