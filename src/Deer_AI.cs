/*
 * Sends the deer running toward a random destination tagged Forest_Desination under the
 * RunAwayDestination object. Once it arrives, the deer reports its escape to MissionManager and
 * stops its own updates.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Deer_AI : MonoBehaviour {
	public UnityEngine.NavMeshAgent NavMeshAgent;
	public GameObject Parent_to_childs_destination;

	public Transform Destination_no;
	public List<Transform>Children;

	public string[] Run_anim;
	string run;
	float walkSpeed=7f;

	void SetDeerRandomDestination(){
		foreach (Transform destination in Parent_to_childs_destination.transform) {
			if (destination.tag == "Forest_Desination") {
				Children.Add(destination.transform);
			} 
		}
		// At least one child must carry the tag; with none, indexing the empty list throws. Found
		// children are added to any entries already in the list.
		Destination_no=Children [UnityEngine.Random.Range (0, Children.Count)];
	}
	// Use this for initialization
	void Start () {
		Parent_to_childs_destination = GameObject.Find ("RunAwayDestination");
		SetDeerRandomDestination();
		NavMeshAgent= gameObject.GetComponent<UnityEngine.NavMeshAgent> ();
		NavMeshAgent.SetDestination (Destination_no.position);
		NavMeshAgent.speed = walkSpeed;
		run = Run_anim [UnityEngine.Random.Range (0, Run_anim.Length)];
		GetComponent<Animation> ().CrossFade (run);
		}
	
	// Update is called once per frame
	void Update () {
		NavMeshAgent.speed = walkSpeed;
		// Arrival counts only between 3.5 and 5 units, so a deer that skips that band in one frame
		// never reports.
		if (Vector3.Distance (transform.position, Destination_no.position) <= 5f && Vector3.Distance (transform.position, Destination_no.position) >= 3.5f) {
			MissionManager.Instance.MDeer_Escaped = true;
			enabled = false;
		}
	}
}
