using UnityEngine;

public class PickupDropB : MonoBehaviour
{
    public GameObject heart;
    public GameObject rupee;
    public GameObject bomb;
    [SerializeField]
    private float heartDropRate = 0.30f; //Chance the enemy drops a heart
    [SerializeField]
    private float rupeeDropRate = 0.30f; //Chance the enemy drops a rupee
    [SerializeField]
    private float bombDropRate = 0.30f; 
   

    //Randomly drops an item from the elemy using their dropRate variable
    public void dropItem(){
        // The chances stack. With 0.30 each, a roll up to 0.30 gives a heart, up to 0.60 a rupee,
        // up to 0.90 a bomb, and above 0.90 nothing.
        float randomNum = Random.Range(0.0f, 1.0f);
        if(randomNum <= heartDropRate){
            Instantiate(heart, transform.position, transform.rotation);
        }else if(randomNum >= heartDropRate && randomNum <= heartDropRate + rupeeDropRate){
            Instantiate(rupee, transform.position, transform.rotation);
        }else if(randomNum >= heartDropRate + rupeeDropRate && randomNum <= heartDropRate + rupeeDropRate + bombDropRate){
            Instantiate(bomb, transform.position, transform.rotation);
        }
    }
}
