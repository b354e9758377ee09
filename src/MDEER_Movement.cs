/*
 * Moves the deer by its transform, not by navigation, and switches between a walking stretch and
 * random follow-up clips. The flags objectin_idle_mode and Idle_Played start the two coroutines
 * from Update. Each coroutine flips them back when its clip time runs out, so the cycle repeats
 * until an enemy kills the deer. Walk_Anim_Played decides whether the deer moves forward each
 * frame. For example, at Speed 2.2 with a 0.02-second frame, it moves 0.044 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MDEER_Movement : MonoBehaviour
{
    // Public Variabel

	public bool objectin_idle_mode;
	public bool Idle_Played;
    // GroundChecker
    public bool isGrounded;

    //--------------Movement--------------//
	public List<Transform>MDEER_WALK_AREA;
	public GameObject Parent_to_childs_destination;

    //--------------Aniamtion--------------//
	public AnimationClip[] ObjectAnimtions;
	private float GravityMult=1f, Speed=2.2f, rotationSpeed=10.22f, DistanceToGround=0.1f;

    //--------------Varabiel--------------//
    private Vector3 moveDirection;
    private float fallvelocity;
	public bool Walk_Anim_Played;

	void SetDeerRandomDestination(){
		foreach (Transform destination in Parent_to_childs_destination.transform) {
			if (destination.tag == "MDEER_WALK_AREA") {
				MDEER_WALK_AREA.Add(destination.transform);
			} 
		}
	}

	public string MySting="deer_walking";
	// Use this for initialization
	void Start()
	{
		Parent_to_childs_destination = GameObject.Find ("RunAwayDestination");
			SetDeerRandomDestination();
		// If the first pick is the walking clip, only the movement flag is set; Update's first
		// walk cycle plays the clip.
		AnimationClip startClip = ObjectAnimtions[Random.Range(0, ObjectAnimtions.Length)];
		if (startClip.name == "deer_walking") {
			Walk_Anim_Played = true;
		}
		else 
			GetComponent<Animation> ().CrossFade (startClip.name);
	}

	// Update is called once per frame
	void Update()
	{
        if (MissionManager.Instance.MDeer_KilledByEnemy)
            return;
		if (!isGrounded)
		{
			fallvelocity -= 90f * GravityMult * Time.deltaTime;
		}
		if (objectin_idle_mode == false) {
			objectin_idle_mode=true;
			StartCoroutine(WaitforAnimation_Time());
		}
		else {
			// Idle_Played makes sure only one follow-up coroutine starts each time it is cleared.
			// Movement stops until that coroutine sets the flag again.
			if(Idle_Played==false){
				Walk_Anim_Played=false;
				StartCoroutine(WaitforIdle_animation());
			}
			Idle_Played=true;
		}

		if (Walk_Anim_Played) {
			transform.position += transform.forward
						* Speed * Time.deltaTime;
		}
	}
	
	IEnumerator WaitforAnimation_Time(){
		Walk_Anim_Played = true;
		GetComponent<Animation> ().CrossFade (ObjectAnimtions [0].name);
		// The walking stretch lasts seven lengths of the component's default clip.
		yield return new WaitForSeconds(GetComponent<Animation>().clip.length*7f);
		objectin_idle_mode=true;
		Idle_Played = false;
	}
	

	IEnumerator WaitforIdle_animation(){
		// Index 0 is left out because the integer range excludes its maximum, so the walking clip
		// is never picked here.
		AnimationClip Idle_anim = ObjectAnimtions[Random.Range(1, ObjectAnimtions.Length)];
		if (Idle_anim.name == "deer_galloping" || Idle_anim.name == "deer_trotting" || Idle_anim.name == "deer_jumping") {
			Walk_Anim_Played=true;
			Speed = 4.2f;
			GetComponent<Animation> ().CrossFade (Idle_anim.name);
			yield return new WaitForSeconds(GetComponent<Animation>().clip.length*2f);
			objectin_idle_mode=true;
			Idle_Played = false;
		}
		else 
		{
			Speed=2.2f;
            int random = Random.Range(0, MDEER_WALK_AREA.Count);
            // One Slerp step with t = rotationSpeed × deltaTime turns only part of the way. For
            // example, 10.22 × 0.016 ≈ 0.16 of the angle to a random walk-area point.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(MDEER_WALK_AREA[random].position - transform.position), rotationSpeed * Time.deltaTime);
			Debug.LogWarning ("Change Direction "+transform.rotation);
			GetComponent<Animation> ().CrossFade (Idle_anim.name);
			yield return new WaitForSeconds(GetComponent<Animation>().clip.length);
			// Clearing idle mode makes the next Update start a new walking stretch.
			// Walk_Anim_Played stays false here, so the deer stands while this clip plays.
			objectin_idle_mode=false;
		}
	}
}
