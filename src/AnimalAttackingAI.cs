/*
 * Drives a predator that follows its target on a NavMeshAgent and picks roar, run, hunting or
 * attack clips by distance. Update points the agent at the target every frame, but starts a
 * coroutine only while attackPlayer is false; PlayAttackAnimation and Looking_For_Hunting are the
 * only code that clears it, so one action runs at a time. A target tagged Player takes its own
 * path, which ends once getHit is set. Any other target is chased only until MissionManager
 * reports the deer dead.
 */
using UnityEngine;
using System.Collections;

public class AnimalAttackingAI : MonoBehaviour {
	public Transform Enemy_Target;
	public bool attackPlayer;
	public bool getHit;
	public string RoarAnimationName;
	public string runAnimationName;
	public string[] HUNTING_ANIM_NAMES;
	public string ATTAK_ANIM;
	public string[] ATTAK_ANIM_NAME;
	/// <summary>
	/// Set just before PlayAttackAnimation starts when the roar should play first; the coroutine
	/// clears it as the roar begins.
	/// </summary>
	public bool READY_TO_ATTACK=false;
	public UnityEngine.NavMeshAgent Enemy_NavMeshAgent;
	public bool isEnemyAlert;
	float playerDamage;
	public float walkSpeed=3.5f;

	void Awake(){
		attackPlayer=getHit=false;
	}
	void Start ()
	{
		Enemy_Target = GameObject.FindGameObjectWithTag ("MDeer").transform;
		Debug.LogError ("---- Enemy_Target.tag " + Enemy_Target.tag);
		Enemy_NavMeshAgent = gameObject.GetComponent<UnityEngine.NavMeshAgent> ();
		Enemy_NavMeshAgent.speed = walkSpeed;
		Enemy_NavMeshAgent.destination = Enemy_Target.position;
		attackPlayer = false;
		getHit=false;

	}

	 // Update is called once per frame
	void Update ()
	{
		if (MissionManager.Instance.gameOver)
			return;
		// For a Player target, a distance of exactly 15 matches neither test below. Once getHit is
		// true, this whole branch is skipped for good.
		if (Enemy_Target.tag == "Player" ) {
			if (getHit == false) {
				Enemy_NavMeshAgent.destination = Enemy_Target.position;
				if (Vector3.Distance (transform.position, Enemy_Target.position) > 15f && attackPlayer == false) {
					attackPlayer = true;
					Debug.Log ("---- " + Enemy_Target.tag + " Distance > 15 ");
					READY_TO_ATTACK = true;
					Enemy_NavMeshAgent.speed=10f;
					StartCoroutine (PlayAttackAnimation ());
				}
				// Closing within 15 units records the loss in PlayerPrefs and halts the agent. If
				// the roar already cleared READY_TO_ATTACK, the coroutine takes its random-attack
				// path.
				if (Vector3.Distance (transform.position, Enemy_Target.position) < 15f && getHit == false) {
					getHit = true;
					Debug.Log ("---- " + Enemy_Target.tag + " Distance < 15 ");
					PlayerPrefs.SetString ("PLAYER_LOSE", "YES");
					Debug.LogError ("---- PLAYER_LOSE" + PlayerPrefs.GetString ("PLAYER_LOSE"));
					Enemy_NavMeshAgent.speed=0f;
					StartCoroutine (PlayAttackAnimation ());
				}
				Debug.Log ("-------Enemy_Target = " + Enemy_Target.transform.name + "\n-----Diatance     = " + Vector3.Distance (transform.position, Enemy_Target.position) + "------ Agent.speed =" + Enemy_NavMeshAgent.speed);
			}
		} else {
			if(!MissionManager.Instance.MDeer_DIE)
			{
				Enemy_NavMeshAgent.destination = Enemy_Target.position;
				if(getHit==false)
				{
					// Bands for other targets: at 200 or more it wanders at walk speed; above 11
					// up to 150 it roars, then sprints at 15; under 10 it creeps at 2 with a
					// random attack.
					if (Vector3.Distance (transform.position, Enemy_Target.position) >= 200f && attackPlayer == false) {
						attackPlayer=true;
						Enemy_NavMeshAgent.speed=walkSpeed=3.5f;
						Debug.Log("LOOKING FOR HUNT");
						StartCoroutine(Looking_For_Hunting());
					}
					if (Vector3.Distance (transform.position, Enemy_Target.position) <= 150f && Vector3.Distance (transform.position, Enemy_Target.position)>11f && attackPlayer == false) {
						attackPlayer=true;
						READY_TO_ATTACK = true;
						Enemy_NavMeshAgent.speed=15f;
						StartCoroutine(PlayAttackAnimation());
					}
					if(Vector3.Distance (transform.position, Enemy_Target.position)<10f && attackPlayer == false)
					{
						attackPlayer=true;
						READY_TO_ATTACK = false;
						Enemy_NavMeshAgent.speed=2f;
						StartCoroutine(PlayAttackAnimation());
					}
					Debug.Log ("-------Enemy_Target = " + Enemy_Target.transform.name + "\n-----Diatance     = " + Vector3.Distance (transform.position, Enemy_Target.position) + "------ Agent.speed =" + Enemy_NavMeshAgent.speed);
				}
			}
		}

	}

	IEnumerator PlayAttackAnimation ()
	{
		// Roar path: the agent stops, the roar plays, then the run clip plays. attackPlayer stays
		// true, so Update starts nothing further after this path.
		if (READY_TO_ATTACK == true && attackPlayer==true) {
			READY_TO_ATTACK = false;
			Enemy_NavMeshAgent.Stop ();
			gameObject.GetComponent<Animation> ().CrossFade (RoarAnimationName);
			// Waits for the length of the component's default clip, not the clip just crossfaded.
			yield return new WaitForSeconds (gameObject.GetComponent<Animation> ().clip.length);
			Enemy_NavMeshAgent.Resume ();
			gameObject.GetComponent<Animation> ().CrossFade (runAnimationName);
		} else {
			ATTAK_ANIM=ATTAK_ANIM_NAME[Random.Range(0,ATTAK_ANIM_NAME.Length)];
			// If "run" is picked, the coroutine exits without clearing attackPlayer, so no later
			// action is started.
			if(ATTAK_ANIM=="run")
				yield break;
			GetComponent<Animation> ().CrossFade (ATTAK_ANIM);
			Debug.LogError ("@@@--" + ATTAK_ANIM + "--- is Playing");
			yield return new WaitForSeconds (gameObject.GetComponent<Animation> ().clip.length);
			Debug.LogError ("@@@--" + ATTAK_ANIM + "-@@@ is Played ---------------------------- "+Enemy_Target.transform.name );
			attackPlayer = false;
		}
	}
	
	IEnumerator Looking_For_Hunting ()
	{
		string Hunting_Animtions = HUNTING_ANIM_NAMES [Random.Range (0, HUNTING_ANIM_NAMES.Length)];
		if (Hunting_Animtions != "walk")
			Enemy_NavMeshAgent.Stop ();
		else 
			Enemy_NavMeshAgent.Resume ();
		gameObject.GetComponent<Animation> ().CrossFade (Hunting_Animtions);
		// Only "walk" is waited on, for ten default-clip lengths. Any other clip clears
		// attackPlayer at once, so Update may pick again on the next frame.
		if( Hunting_Animtions == "walk")
			yield return new WaitForSeconds (gameObject.GetComponent<Animation> ().clip.length*10f);
		Debug.LogError ("@@@--" + Hunting_Animtions + "-@@@ is Played ------------ "+Enemy_Target.transform.name);
		attackPlayer = false;
	}

}
