using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour {

    public static ScreenShakeEffect instance;

    /// <summary>
    /// Only the first instance keeps its component. Shake uses instance, so it needs this Start to
    /// have run.
    /// </summary>
    private void Start() {
        if (instance != null && instance != this) {
            Destroy(this);
            return;
        }
        instance = this;
    }

    // For how long the link camera shakes for and the small range the camera moves in position
    public static void Shake(float duration,float radius){
        instance.StartCoroutine(instance.ShakeEffect(duration,radius));
    }

    public IEnumerator ShakeEffect(float duration,float radius){
        for(float t=0;t<duration;t+=Time.deltaTime)
        {
            //Randomly changes the link camera's position
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }
        //Sets camera position back to normal
        transform.localPosition = Vector3.zero;
    }


}
