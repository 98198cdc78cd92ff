/*
 * Pushes a rigidbody ball with the Horizontal and Vertical input axes and passes each collision to
 * every callback in its list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZALVATOFunBallController : MonoBehaviour {
    public delegate void VoidFunctionCollisionParam(Collision coll);

    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();

    public float acceleration = 1;
    private Rigidbody rb;

    void Awake() {
        rb = GetComponent<Rigidbody>();
    }
    
	void Start () {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
	}
    
	void Update () {
        // Velocity builds up instead of being set: holding a full axis at acceleration 1 adds one
        // unit per second of speed each second.
        rb.velocity += new Vector3(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical")) * acceleration * Time.deltaTime;
	}

    void OnCollisionEnter(Collision collision) {
        foreach (var callback in collision_callbacks) {
            callback(collision);
        }
    }

}
