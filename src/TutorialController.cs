/*
 * Runs a timed on-screen tutorial for the first level or mission. StartTutorial records a start
 * time, and Update compares Time.time against fixed offsets from it. In that order Update freezes
 * the enemies, shows and punches each hint in turn, then resumes the enemies and enables player
 * input. SkipTutorial reaches the same end state at once, and the Skip flag stops Update on either
 * path. EnemyGotShot and ShotMissed show brief feedback messages through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class TutorialController : MonoBehaviour {

	[HideInInspector]
	public bool isTutorialActive;
	[HideInInspector]
	public bool canTouch;
	[HideInInspector]
	public bool gameStart;
	[HideInInspector]
	public bool enemystop;
	[HideInInspector]
	public bool enemeyresume;
	private float TutorialStartTime;
	public GameObject temporaryEnemy;
	private GameObject[] objs;
	public GameObject myPlayer;
	private bool lookAtDone;

	public GameObject JStickBtn;
	public GameObject AimBtn;
	public GameObject FireBtn;
	public GameObject enemy;
	public GameObject ready;
	public GameObject enemyHit;
	public GameObject shotMissed;
	public GameObject btnSkip;
	public GameObject Sheild ;
	public Camera FPSCamera;
	private bool Skip;

	void Start () {
		// Above level 1 the placeholder enemy is hidden and this component is disabled, so Update
		// never runs. Otherwise the placeholder is replaced by an object found with the Enemy tag.
		if (PlayerPrefs.GetInt ("thisLevel") > 1) {
			temporaryEnemy.SetActive (false);
			this.enabled = false;
		} else {
			temporaryEnemy = GameObject.FindWithTag ("Enemy");
		}
		MissionManager.Instance.missionObjectiveUIPanel.gameObject.SetActive (false);
		isTutorialActive = false;
		canTouch = false;
		gameStart = false;
		lookAtDone = false;
	}
	
	void Update () {
		if (!Skip) {
			if (PlayerPrefs.GetInt ("NextMissionNum") == 0 || PlayerPrefs.GetInt ("NextMissionNum") == 1 || PlayerPrefs.GetInt ("thisLevel") == 1) {
				// The enemy list is refreshed every frame, so stopEnemies and ResumeEnemies act on
				// the enemies present when they are called.
				objs = GameObject.FindGameObjectsWithTag ("Enemy");
				// The half-second window plus the enemystop flag makes the freeze happen once, on
				// the first frame after one second.
				if (Time.time >= TutorialStartTime + 1.0f && Time.time < TutorialStartTime + 1.5f && !enemystop) {
					//enemy stop
					enemystop = !enemystop;
					stopEnemies ();
					temporaryEnemy.GetComponent<NavMeshAgent> ().Stop ();
				}
				// Each window shows one hint, and the next window hides it; for example, at 6
				// seconds after start only AimBtn is active.
				if (Time.time >= TutorialStartTime + 1.0f && Time.time < TutorialStartTime + 5.0f) {
					JStickBtn.SetActive (true);
					iTween.PunchPosition (JStickBtn, new Vector3 (0, 6, 0), 3.0f);
				}
				if (Time.time >= TutorialStartTime + 5.0f && Time.time < TutorialStartTime + 8.0f) {
					JStickBtn.SetActive (false);
					AimBtn.SetActive (true);
					iTween.PunchPosition (AimBtn, new Vector3 (0, 6, 0), 3.0f);
				}
				if (Time.time >= TutorialStartTime + 8.0f && Time.time < TutorialStartTime + 11.5f) {
					AimBtn.SetActive (false);
					FireBtn.SetActive (true);
					iTween.PunchPosition (FireBtn, new Vector3 (0, 6, 0), 3.0f);
				}
				if (Time.time >= TutorialStartTime + 11.5f && Time.time < TutorialStartTime + 14.0f) {
					FireBtn.SetActive (false);
					Sheild.SetActive (true);
					iTween.PunchPosition (Sheild, new Vector3 (0, 6, 0), 3.0f);
				}
				// No window matches between 14.0 and 14.6 seconds, so the shield hint stays
				// visible until this step hides it.
				if (Time.time >= TutorialStartTime + 14.6f && Time.time < TutorialStartTime + 18.25f) {
					Sheild.SetActive (false);
					enemy.SetActive (true);
					LookAtEnemy ();
					iTween.PunchPosition (enemy, new Vector3 (0, 6, 0), 3.0f);
				}
				if (Time.time >= TutorialStartTime + 18.25f && Time.time < TutorialStartTime + 20.5f) {
					enemy.SetActive (false);
				}
				if (Time.time >= TutorialStartTime + 20.5f && Time.time < TutorialStartTime + 25.5f) {
					ready.SetActive (true);
					canTouch = true;
					gameStart = true;
					iTween.PunchPosition (ready, new Vector3 (0, 6, 0), 3.0f);
				}
				// The enemeyresume flag and setting Skip make this the last step, after which
				// Update does nothing.
				if (Time.time >= TutorialStartTime + 25.5f && Time.time < TutorialStartTime + 27.0f && !enemeyresume) {
					enemeyresume = !enemeyresume;
					ready.SetActive (false);
					Skip = true;
					btnSkip.SetActive (false);
					myPlayer.GetComponent<FPSInputControllerMobile> ().enabled = true;
					ResumeEnemies ();
				}
			} 
		} 
	}

	public void StartTutorial () {
		isTutorialActive = true;
		TutorialStartTime = Time.time;
		Skip = false;
		btnSkip.SetActive (true);
	}

	/// <summary>
	/// Leaves the same state as the final timed step: every hint is hidden, input is enabled, the
	/// enemies resume and Update stops.
	/// </summary>
	public void SkipTutorial () {
		btnSkip.SetActive (false);
		Skip = true;
		JStickBtn.SetActive (false);
		AimBtn.SetActive (false);
		FireBtn.SetActive (false);
		Sheild.SetActive (false);
		ready.SetActive (false);
		enemy.SetActive (false);
		canTouch = true;
		gameStart = true;
		myPlayer.GetComponent<FPSInputControllerMobile> ().enabled = true;
		ResumeEnemies ();
	}

	void ResumeEnemies(){
		temporaryEnemy.GetComponent<NavMeshAgent> ().Resume ();
		foreach (GameObject obj in objs) {
			obj.transform.GetComponent<Shark_AI> ().agent.Resume ();
			obj.transform.GetComponent<Shark_AI> ().SharkAnimator.enabled = true;
			obj.transform.GetComponent<Shark_AI> ().MoveMe ();
			Debug.LogError (" Active Enemies Name " + obj.transform.name );
		}
	}

	void stopEnemies(){
		temporaryEnemy.GetComponent<NavMeshAgent> ().Stop ();
		foreach (GameObject obj in objs) {
			obj.transform.GetComponent<Shark_AI> ().agent.Stop ();
			obj.transform.GetComponent<Shark_AI> ().SharkAnimator.enabled = false;
			Debug.LogError (" Stop Enemies Name " +  obj.transform.name);
		}
	}

	/// <summary>
	/// lookAtDone limits the camera turn and the 5-degree field-of-view narrowing to a single run,
	/// although Update calls this every frame of its window.
	/// </summary>
	void LookAtEnemy(){
		if (lookAtDone)
			return;
		lookAtDone = true;
		myPlayer.transform.GetChild (0).transform.LookAt (temporaryEnemy.transform);
		FPSCamera.fieldOfView -= 5.0f; 
	}

	public void EnemyGotShot () {
		StartCoroutine (showMessage (1));
		isTutorialActive = false;
	}

	public void ShotMissed () {
		// Misses are reported only after 20 seconds, just before the ready prompt appears at 20.5.
		if (Time.time > TutorialStartTime + 20.0f) {
			StartCoroutine (showMessage (2));
		}
	}

	/// <summary>
	/// msgId 1 shows the hit message and 2 shows the miss message, each for 1.5 seconds. Any other
	/// id only waits.
	/// </summary>
	IEnumerator showMessage (int msgId) {
		if (msgId == 1) {
			enemyHit.SetActive (true);
		} else if (msgId == 2) {
			shotMissed.SetActive (true);
		}
		yield return new WaitForSeconds (1.5f);
		if (msgId == 1) {
			enemyHit.SetActive (false);
		} else if (msgId == 2) {
			shotMissed.SetActive (false);
		}
	}
}
