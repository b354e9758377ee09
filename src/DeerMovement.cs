/*
 * Moves a deer between two idle poses and walking on a random timer, using legacy Animation
 * cross-fades and a CharacterController. ChangeMood re-arms itself to pick state 0, 1 or 2, and
 * Update plays and moves by that state. RunNow, which OneDeerShot sends to every active deer
 * sharing a tag, pauses that timer, then after 0.2 s runs the deer for 4 s before the timer
 * restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeerMovement : MonoBehaviour {
	private float fallvelocity;
	private Vector3 moveDirection;
	public int timethink;
	private bool isRunning;
	private float isRunningStartTime;
	CharacterController characterController; 
	private bool isGrounded;
	private IEnumerator mood;
	
	public float GravityMult=1;
	public float Speed=3;
	public float RunSpeed=3;
	
	public string RunPose="walk";
	public string IdlePose="idle";
	public string RunnPose="run";
	public string HornAttack1="hornAttack1_";
	public string HornAttack2="hornAttack2_";
	public string idle2="idle2_";
	
	/// <summary>
	/// 0 and 1 play the two idle poses without moving; any other value walks forward at Speed.
	/// </summary>
	public int state=1;
	public float DistanceToGround=.1f;
	
	void Start () {
		isRunning=false;
		characterController = GetComponent<CharacterController>();
		StartCoroutine(mood=ChangeMood());
	}
	
	void Update () {
		if(!isRunning){ 
		isGrounded=GroundChecking();
		if(isGrounded==false){
			fallvelocity-=90*GravityMult*Time.deltaTime;
		}else{
			fallvelocity=0;
		}
		if(state==0){transform.GetComponent<Animation>().CrossFade(IdlePose);
			moveDirection = Vector3.zero;
		}else if(state==1){
			transform.GetComponent<Animation>().CrossFade(idle2);
			moveDirection = Vector3.zero;
		}else{
			transform.GetComponent<Animation>().CrossFade(RunPose);
			moveDirection = transform.forward*Speed*Time.deltaTime;
			// Only walking carries fall velocity; both idle states move by zero, so gravity is not
			// applied while idle.
			moveDirection.y = fallvelocity*Time.deltaTime;
		}
		
		characterController.Move(moveDirection);
		}
		
		if(isRunning){
			transform.GetComponent<Animation>().CrossFade(RunnPose);
			moveDirection = transform.forward*RunSpeed*Time.deltaTime;
			// Ground checks are skipped while running, so fallvelocity keeps its value from when
			// the run began.
			moveDirection.y = fallvelocity*Time.deltaTime;
			
			if(Time.time>=isRunningStartTime+4){
				isRunning=false;
				isRunningStartTime=0;
				StartCoroutine(mood=ChangeMood());
			}
			
			characterController.Move(moveDirection);
		}
	}
	
	public bool GroundChecking(){
		if(GetComponent<Collider>()){
		if(characterController.isGrounded){
			return true;
		}
		RaycastHit hit;
		// Casts down from the collider's centre for DistanceToGround + 0.1, which is 0.2 units by
		// default.
		if(Physics.Raycast(GetComponent<Collider>().bounds.center,-Vector3.up,out hit,DistanceToGround+.1f)){
			return true;
		}
		}
		return false;
	}
	
	IEnumerator ChangeMood(){
		// Integer Range excludes 6, so waits are whole seconds from 2 to 5.
		yield return new WaitForSeconds(Random.Range(2,6));
		state=Random.Range(0,3);
		StopCoroutine(ChangeMood());
		if(!isRunning){
			StartCoroutine(mood=ChangeMood());
		}
	}
	
	  public void RotateEnemy(float angle) {
    transform.Rotate(Vector3.up, angle);
  }

  public void RunNow() {
    StopCoroutine(mood);
    StartCoroutine(RunCall());
  }

  IEnumerator RunCall(){
	  yield return new WaitForSeconds(0.2f);
    
    Debug.Log("Run Call Func");
    isRunning = true;
    isRunningStartTime = Time.time;
  }

  public void OneDeerShot(string getTag) {
    Debug.Log("One Deer got killed  ||  " + getTag );
    
		GameObject[] Deears= GameObject.FindGameObjectsWithTag(getTag);
		foreach (var item in Deears)
        {
			if(item.activeInHierarchy.Equals(true))
			{
				item.SendMessage("RunNow");
			}
        }
    Debug.Log("Run Call Func");
  }

}
