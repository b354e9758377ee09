/*
 * Moves an attacking shark and ends the round when it reaches the player. Until attack_completed
 * is set, Update pushes it forward on its own axis and upward in world space. The first trigger or
 * collision with "Player" stores PLAYER_LOSE as "YES", hides the boat and gun view and shows the
 * blood overlay. Entering "LuckyCollider" shows lucky points and destroys the shark.
 */
using UnityEngine;

public class GameOver_Shark_Attack : MonoBehaviour
{
    public bool attack_completed;
    public bool AttackMissed;
    private GameObject Player_stand;
    public RuntimeAnimatorController sharkAttackAnimator;
    public Animator MyAnimator;
    public float speed_forward = 50, speed_up = 3;
    public GameObject GunView;

    // Use this for initialization
    private void Start()
    {
        GunView = GameObject.Find("GunView");
        Player_stand = GameObject.FindWithTag("Boat");


        // With no object tagged Boat, the attack animator is not assigned, and the later hide
        // steps skip the boat.
        if (Player_stand == null)
            return;


        MyAnimator.runtimeAnimatorController = sharkAttackAnimator;
    }


    // Update is called once per frame
    private void Update()
    {
        if (!attack_completed)
        {
            // Shark Attack
            // Start Moving Forward
            transform.Translate(Vector3.forward * Time.deltaTime * speed_forward);

            // Move Up Smoothly
            transform.Translate(Vector3.up * Time.deltaTime * speed_up, Space.World);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // attack_completed makes the loss run once, whichever of the trigger or collision path
        // fires first, and also stops the movement in Update.
        if (other.gameObject.name == "Player" && !attack_completed)
        {
            attack_completed = true;

            // Show Red screen

            PlayerPrefs.SetString("PLAYER_LOSE", "YES");

            // Remove Player From Boat

            if (Player_stand != null)
            {
                Player_stand.SetActive(false);
            }
            MissionManager.Instance.Blood_on_Screen.SetActive(true);
            GunView.SetActive(false);
        }

        // AttackMissed limits the lucky reward to one per shark, even if the trigger fires again
        // before Destroy takes effect.
        if (other.gameObject.name == "LuckyCollider" && !AttackMissed)
        {
            AttackMissed = true;

            MissionManager.Instance.LuckyPoints.SetActive(true);

            Destroy(gameObject);
            // Lucky shark coming 
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Player" && !attack_completed)
        {
            attack_completed = true;

            PlayerPrefs.SetString("PLAYER_LOSE", "YES");

            if (Player_stand != null)
            {
                Player_stand.SetActive(false);
            }
            MissionManager.Instance.Blood_on_Screen.SetActive(true);
            GunView.SetActive(false);
        }
    }
}
