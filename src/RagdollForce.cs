using UnityEngine;

/// <summary>
/// Gives every Rigidbody on this object and its children the same velocity, once at start.
/// </summary>
public class RagdollForce : MonoBehaviour {
	public Vector3 startingVelocity = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		Rigidbody[] rbs = gameObject.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody aRb in rbs) {
			//Apply velocity to each piece of the ragdoll.
			aRb.velocity = startingVelocity;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
