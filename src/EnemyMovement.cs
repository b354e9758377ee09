using UnityEngine;
using System.Collections;

/// <summary>
/// Alternates a walk phase with random clips from ObjectAnimtions; M restarts walking, N holds idle
/// mode.
/// </summary>
public class EnemyMovement : MonoBehaviour {

	public float GravityMult = 1.0f;
	public float Speed = 3.0f;
	public string MySting = "walk";
	public float DistanceToGround = 0.1f;
	public float fallvelocity;
	private Vector3 moveDirection;
	//Collection of animations asinged in inspector
	public AnimationClip[] ObjectAnimtions;
	public bool objectin_idle_mode = false;
    public bool Idle_Played=false;
	private CharacterController characterController;
	private bool isGrounded;

	public bool Walk_Anim_Played=false;
    // Use this for initialization


    void Start () {
	
		characterController = GetComponent<CharacterController>();

		//Collection of animations assigned in inspector
		AnimationClip startClip = ObjectAnimtions[Random.Range(0,ObjectAnimtions.Length)];
		
		if (startClip.name == "walk") {
			Walk_Anim_Played=true;
					
		} else {
			
			gameObject.GetComponent<Animation>().CrossFade (startClip.name);
		}
	
	}

	// Update is called once per frame
	void Update () {

		isGrounded = characterController.isGrounded;
		if (!isGrounded) {
			// After 0.5 s with GravityMult 1, fallvelocity reaches -45.
			fallvelocity -= 90 * GravityMult * Time.deltaTime;
		}

	
		if (Input.GetKeyDown (KeyCode.M)) {
		
			objectin_idle_mode=false;
		
		}
		if (Input.GetKey (KeyCode.N)) {
			
			objectin_idle_mode=true;
			
		}
		if (objectin_idle_mode==false) {

			//Time period has passed, new animation is played.
			objectin_idle_mode=true;
			// The flag is set first so this coroutine starts once per cycle, not every frame.
			StartCoroutine(WaitforAnimation_Time()); 
		
				} else {
			//play idle animations
			if(Idle_Played==false){
				Walk_Anim_Played=false;
				StartCoroutine(WaitforIdle_animation());
				}
		// Only one idle coroutine starts until Idle_Played is cleared.
		Idle_Played=true;

		}


		if (Walk_Anim_Played==true) {
		
			moveDirection = (transform.forward * Speed * Time.deltaTime);
			moveDirection.y=fallvelocity*Time.deltaTime;
			characterController.Move(moveDirection);
	
		
				}
	}

	IEnumerator WaitforAnimation_Time(){
	
		
		Walk_Anim_Played=true;
		// Element 0 must be the walk clip; the wait is seven lengths of the component's default
		// clip.
		gameObject.GetComponent<Animation>().CrossFade (ObjectAnimtions[0].name);
		//crossfade will fade to the next animation even if previous one not finished
		//animation must be in legacy mode or interpolation will not be smooth and perfect
		yield return new WaitForSeconds (gameObject.GetComponent<Animation>().clip.length*7);




		objectin_idle_mode = true;
		Idle_Played=false;
					}


	IEnumerator WaitforIdle_animation(){

		// Starts at 1 to skip the walk clip, so two or more clips are needed.
		AnimationClip Idle_anim = ObjectAnimtions[Random.Range(1,ObjectAnimtions.Length)];
		
		
		if (Idle_anim.name != "walk_") {
			
			// "run_" moves for two clip lengths; other clips restart the walk phase.
			if(Idle_anim.name == "run_")
			{
					Walk_Anim_Played=true;
			gameObject.GetComponent<Animation>().CrossFade (Idle_anim.name);
				//assumes animtion is in legacy mode
			yield return new WaitForSeconds (gameObject.GetComponent<Animation>().clip.length*2);
			
			
			objectin_idle_mode = true;
			Idle_Played=false;
			}
			else
			{
			gameObject.GetComponent<Animation>().CrossFade (Idle_anim.name);
			yield return new WaitForSeconds (gameObject.GetComponent<Animation>().clip.length);
			objectin_idle_mode = false;
			}
		
		
				}
			}
	

}
