/*
 * Marks the deer as killed when the first enemy touches its trigger. It freezes the deer's
 * navigation and AI, plays its death clip and stores the killer's name in PlayerPrefs.
 */
using UnityEngine;

public class MDEERKilledByAnimal : MonoBehaviour
{

	public Animation MyAnimation;

	// Use this for initialization
	void Start ()
	{
		this.MyAnimation = transform.root.gameObject.GetComponent<Animation>();
		MissionManager.Instance.MDeer_KilledByEnemy = false;
		PlayerPrefs.SetString ("KillerName", "NotYet");
		Debug.Log ("Is MDeer Killer Name Avilable ? \n Answer -- > " + PlayerPrefs.GetString ("KillerName")+"\n\n");
	}
	
	void OnTriggerEnter (Collider other)
	{
		// The MissionManager flag lets only the first Enemy-tagged contact count; later contacts
		// change nothing.
		if (other.transform.root.gameObject.tag == "Enemy" && MissionManager.Instance.MDeer_KilledByEnemy == false) {
			MissionManager.Instance.MDeer_KilledByEnemy = true;
			transform.root.gameObject.GetComponent<NavMeshAgent> ().enabled = false;;
			transform.root.gameObject.GetComponent<Deer_AI> ().enabled = false;;
			MyAnimation.Play("deer_died");
			Debug.LogError (other.transform.root.gameObject.name + "--- Kills ---" + transform.root.gameObject.name);
			PlayerPrefs.SetString ("KillerName", other.transform.root.gameObject.name);
		}
	}
}
