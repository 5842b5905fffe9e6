using UnityEngine;

public class RagdollForce : MonoBehaviour {
	public Vector3 startingVelocity = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		// Every child Rigidbody gets the same velocity so the ragdoll moves as one.
		foreach(Rigidbody r in this.gameObject.GetComponentsInChildren<Rigidbody>())
		{
			r.velocity = startingVelocity;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
