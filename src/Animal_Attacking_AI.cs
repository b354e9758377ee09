/*
 * Runs a predator that hunts the deer object, or a Player-tagged target, on a NavMeshAgent. Update
 * compares distance against fixed bands, and one-shot flags make sure each stage starts once. The
 * stages run far away (look around), 30 to 50 (alert pose, then run), under 30 (make the deer
 * react) and under 3 (final attack, then eat). LookingDeer is the only stage flag cleared again,
 * by Looking_For_Hunting, so wandering repeats while the deer stays far away. For a Player target,
 * closing within 7 units records a loss in PlayerPrefs and ends the player branch.
 */
using UnityEngine;
using System.Collections;

public class Animal_Attacking_AI : MonoBehaviour
{
	public Transform Enemy_Target;
	public NavMeshAgent MyNavMeshAgent;
	public Animation AnimationComponent;
	private bool attackPlayer;
	private bool FinalAttackOnPlayer;
	private bool AlertDeer;
	private bool DeerKilledByAnimal;
	private bool LookingDeer;
	private bool AnimalFoundDeer;
	private bool AttackOnDeer;

	public string AlertForAttack, EatingAnimation;
	public string runAnimationName;
	public string[] HUNTING_ANIM_NAMES;
	public string[] Attack_Run_ANIM;
	public string[] FinalAttackAnim;


	float walkSpeed=3.5f;

	void Awake ()
	{
		attackPlayer = AlertDeer = DeerKilledByAnimal = AttackOnDeer = false;
		AnimationComponent=GetComponent<Animation>();
		MyNavMeshAgent = GetComponent<NavMeshAgent> ();
		// Looked up by object name, while the deer branch in Update checks that the name contains
		// "MDEER".
		Enemy_Target = GameObject.Find ("MDEER").transform;
	}
	
	void Start ()
	{
		Debug.LogError ("---- Enemy_Target.tag " + Enemy_Target.tag);
		MyNavMeshAgent.speed = walkSpeed;
		MyNavMeshAgent.SetDestination (Enemy_Target.position);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (MissionManager.Instance.gameOver)
			return;
		// Both this branch and the deer branch below are tested every frame, so a target matching
		// both tests runs both.
		if (Enemy_Target.tag == "Player" && FinalAttackOnPlayer == false) {
			MyNavMeshAgent.destination = Enemy_Target.position;
			if (Vector3.Distance (transform.position, Enemy_Target.position) > 15f && attackPlayer == false) {
				attackPlayer = true;
				Debug.Log (" RunForHunt ---- " + Enemy_Target.tag + " Distance > 15 ");
				MyNavMeshAgent.speed = 10f;
				RunForHunt ();
			}
			if (Vector3.Distance (transform.position, Enemy_Target.position) < 7 && FinalAttackOnPlayer == false) {
				// Inside this guard the flag is always false, so this line always sets it true and
				// blocks any later entry.
				FinalAttackOnPlayer = (FinalAttackOnPlayer == false) ? true : false;
				Debug.Log ("---- " + Enemy_Target.tag + " Distance < 15 ");
				PlayerPrefs.SetString ("PLAYER_LOSE", "YES");
				Debug.LogError ("---- PLAYER_LOSE" + PlayerPrefs.GetString ("PLAYER_LOSE"));
				// Objects whose names contain "She", "Dal" or "Do" close in at 10; all others slow
				// to 2 for the final attack.
				if (gameObject.name.Contains ("She") || gameObject.name.Contains ("Dal") || gameObject.name.Contains ("Do"))
					MyNavMeshAgent.speed = 10f;
				else
					MyNavMeshAgent.speed = 2f;
				Debug.LogError (gameObject.name + "\n AttackOnDeer for kill = " + AttackOnDeer);
				StartCoroutine (FinalAttackOnTarget ());
			}
			Debug.Log ("-------Enemy_Target = " + Enemy_Target.transform.root.name + "\n-----Diatance     = " + Vector3.Distance (transform.position, Enemy_Target.position) + "------ Enemy.speed =" + MyNavMeshAgent.speed);
		}

		if (MissionManager.Instance.MDeer_DIE == false && Enemy_Target.name.Contains ("MDEER")) {
			MyNavMeshAgent.SetDestination (Enemy_Target.position);
			if (DeerKilledByAnimal == false) {
				// Distances from 50 to 101 start no new stage; the agent just keeps following the
				// deer at its current speed.
				if (Vector3.Distance (transform.position, Enemy_Target.position) >= 101f && LookingDeer == false) {
					LookingDeer = true;
					Debug.Log (gameObject.name + "\n is LookingDeer for hunt = " + LookingDeer);
					StartCoroutine (Looking_For_Hunting ());
				}
				// Works only for an agent that passes through the 30–50 band. The 7 speed set here
				// is restored by FoundDeerForHunt through RunForHunt after the alert pose.
				if (Vector3.Distance (transform.position, Enemy_Target.position) < 50f && Vector3.Distance (transform.position, Enemy_Target.position) > 30f && AnimalFoundDeer == false) {
					AnimalFoundDeer = true;
					MyNavMeshAgent.speed = 7f;
					Debug.Log (gameObject.name + "\n has been FoundDeer = " + AnimalFoundDeer);
					StartCoroutine (FoundDeerForHunt ());
				}

				if (Vector3.Distance (transform.position, Enemy_Target.position) < 30f && AlertDeer == false) {
					AlertDeer=true;
					if (gameObject.name.Contains ("She") || gameObject.name.Contains ("Dal") || gameObject.name.Contains ("Do"))
						MyNavMeshAgent.speed = 10f;
					Debug.LogError (gameObject.name + "\n AlertDeer for Run and Trape = " + AlertDeer);
					// Makes the deer itself react when a predator gets within 30 units. The deer
					// object must carry AfterMissedFireHandler.
					Enemy_Target.gameObject.GetComponent<AfterMissedFireHandler>().ActiveAiOnCondition();
				}
				if (Vector3.Distance (transform.position, Enemy_Target.position) < 3f && AttackOnDeer == false) {
					AttackOnDeer = true;
					if (gameObject.name.Contains ("She") || gameObject.name.Contains ("Dal") || gameObject.name.Contains ("Do"))
						MyNavMeshAgent.speed = 10f;
					else
						MyNavMeshAgent.speed = 10f;
					Debug.LogError (gameObject.name + "\n AttackOnDeer for kill = " + AttackOnDeer);
					StartCoroutine (FinalAttackOnTarget ());
				}
			}
		}
	}

	IEnumerator FoundDeerForHunt(){
		// Skipped if the final attack already began while the earlier stage was still pending, so
		// the alert pose never overrides it.
		if (AttackOnDeer == false) {
			MyNavMeshAgent.Stop ();
			AnimationComponent.Play (AlertForAttack);
			yield return new WaitForSeconds (AnimationComponent.clip.length);
			MyNavMeshAgent.Resume ();
			RunForHunt ();
		}
	}

	void RunForHunt(){
		// Plays a random run clip only after the deer was found or the player chase began.
		// Otherwise the call does nothing.
		if (AnimalFoundDeer || attackPlayer) {
			runAnimationName = Attack_Run_ANIM [Random.Range (0, Attack_Run_ANIM.Length)];
			MyNavMeshAgent.Resume ();
			AnimationComponent.Play (runAnimationName);
		}
	}

	IEnumerator FinalAttackOnTarget(){
		string ATTAK_ANIM = FinalAttackAnim [Random.Range (0, FinalAttackAnim.Length)];
		AnimationComponent.Play (ATTAK_ANIM);
		// Waits for the default clip's length, then switches to eating and stops the agent, so the
		// animal stays where the kill happened.
		yield return new WaitForSeconds (AnimationComponent.clip.length);
		AnimationComponent.Play(EatingAnimation);
		MyNavMeshAgent.Stop ();
		Debug.Log (gameObject.name + "  \n ****** " + ATTAK_ANIM + " -- is Playing --- Enemy_Target is" + Enemy_Target.transform.root.name);
	}

	IEnumerator Looking_For_Hunting ()
	{
		string Hunting_Animtions = HUNTING_ANIM_NAMES [Random.Range (0, HUNTING_ANIM_NAMES.Length)];
		// Speed is zeroed first, so clips that match none of the moving substrings leave the
		// animal standing.
		if (LookingDeer == true) {
			MyNavMeshAgent.speed = 0f;
			// Clip names are classified by substring. For example, "run" on an object named "Wolf"
			// contains "un" and "olf", so it moves at 15. A clip that contains only "alk" moves at
			// 3.
			if (Hunting_Animtions.Contains ("alk") || Hunting_Animtions.Contains ("rot") || Hunting_Animtions.Contains ("un") || Hunting_Animtions.Contains ("ump") || Hunting_Animtions.Contains ("rack")) {
				if (Hunting_Animtions.Contains ("rot") || Hunting_Animtions.Contains ("un") || Hunting_Animtions.Contains ("ump") || Hunting_Animtions.Contains ("rack")) {
					if (Hunting_Animtions.Contains ("un") && (gameObject.name.Contains ("olf") || gameObject.name.Contains ("She") || gameObject.name.Contains ("Dal") || gameObject.name.Contains ("Do")))
						MyNavMeshAgent.speed = walkSpeed = 15f;
					else 
						MyNavMeshAgent.speed = walkSpeed = 7f;
				} else {
					MyNavMeshAgent.speed = 3f;
				}
				MyNavMeshAgent.Resume ();
				AnimationComponent.Play (Hunting_Animtions);
				Debug.Log (gameObject.name + "  \n ****** " + Hunting_Animtions + " -- is Playing --- Enemy_Target is" + Enemy_Target.transform.root.name + " -- Speed =" + MyNavMeshAgent.speed);
				// Objects named with "BEAR" hold the moving clip for ten default-clip lengths.
				// Others hold it for two lengths minus 0.15 seconds.
				if (gameObject.name.Contains ("BEAR"))
					yield return new WaitForSeconds (AnimationComponent.clip.length * 10f);
				else
					yield return new WaitForSeconds (AnimationComponent.clip.length * 2f - 0.15f);
			} else {
				AnimationComponent.Play (Hunting_Animtions);
				if (gameObject.name.Contains ("BEAR"))
					yield return new WaitForSeconds (AnimationComponent.clip.length * 7f);
				else
					yield return new WaitForSeconds (AnimationComponent.clip.length+0.1f);
				// The agent resumes with speed still 0, so it stays still until a later stage sets
				// a speed.
				MyNavMeshAgent.Resume ();
				Debug.Log (gameObject.name + "\n   ****** " + Hunting_Animtions + " -- is Playing --- Enemy_Target is" + Enemy_Target.transform.root.name);
			}
			// Clearing the flag lets Update start another look-around while the deer stays 101 or
			// more units away.
			LookingDeer = false;
		}
	}
}
