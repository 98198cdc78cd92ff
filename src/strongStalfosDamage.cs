using System.Collections;
using UnityEngine;

[RequireComponent(typeof(HasHealth))]

public class strongStalfosDamage : MonoBehaviour
{
    public GameObject stalfos;
    private HasHealth hasHealth;
    private Animator animator;
    private bool stunned;
    // Start is called before the first frame update
    void Start()
    {
        hasHealth = GetComponent<HasHealth>();

        animator = GetComponent<Animator>();

        //Check if weak enemy animator is null
        if(animator!=null){
                animator.SetBool("hasHelmet", true);
        }

    }


    //Removes a heart if the helmet is removed ot the enemy, then sets the enemy to the normal stalfos (script wise)
    void OnTriggerEnter(Collider coll){
        // A laser costs one health only while the enemy is not stunned.
        if(coll.gameObject.CompareTag("laser")){
        //Hits weak enemy helmet then sets to the stalfos script so the enemy will decrease in health
            if(!stunned){
                AudioSource.PlayClipAtPoint(AudioManager.instance.enemy_damage_sound_clip, gameObject.transform.position);
                hasHealth.AlterHealth(-1);
            }
        //Sets strong stalfos animator to not have a helmet
            if(animator!=null){
                // A stun starts only if the animator has a "stunned" parameter. Without it, health
                // still drops.
                for(int i=0; i<animator.parameterCount; i++){
                    if(animator.GetParameter(i).name=="stunned" && !stunned){
                        animator.SetBool("stunned", true);
                        stunned=true;
                        StartCoroutine(StunAnimation(coll));
                        return;
                    }
                }
        }
        }
    }


    IEnumerator StunAnimation(Collider coll) {
        // Aquamentus and wallmasters get a one-second stun with no knockback, and keep their
        // helmet.
        if(GetComponent<aquamentusMovement>()!=null || GetComponent<wallmasterMovement>()!=null){
            yield return new WaitForSeconds(1f);
            animator.SetBool("stunned", false);
            stunned=false;
        }else{
            yield return StartCoroutine(HitStunEffect(coll.ClosestPoint(transform.position)));
        }
    }

    IEnumerator HitStunEffect(Vector3 collisionPt) {
        // This runs once, since stunned is cleared inside. At health 2 or less, the helmet goes
        // and enemyDamage takes over later hits.
        while (stunned) {
            CoroutineUtilities.Knockback(collisionPt, transform);
        
            yield return new WaitForSeconds(1f);
            animator.SetBool("stunned", false);
            stunned=false;
            if(GetComponent<HasHealth>().GetHealth()<=2){
                animator.SetBool("hasHelmet", false);
                gameObject.AddComponent<enemyDamage>();
                Destroy(gameObject.GetComponent<strongStalfosDamage>());
            }

        }
    }
       
}
