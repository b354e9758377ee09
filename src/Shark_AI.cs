using UnityEngine;

/// <summary>
/// Chases the player via NavMeshAgent with distance-based speed, and hands over to
/// GameOver_Shark_Attack once within 20 units.
/// </summary>
public class Shark_AI : MonoBehaviour
{
    /// <summary>
    /// Shark AI follows the player with a NavMeshAgent, adjusts its speed by distance
    /// and switches to the attack behaviour when close to the player.
    /// </summary>
    private Transform MyTarget;


    [HideInInspector] public NavMeshAgent agent;

    public bool Moveme, attackPlayer;

    public Animator SharkAnimator;
    public float MySpeed = 20f;

    private void Start()
    {
        SharkAnimator.enabled = true;
        // Needs an object named "Player" in the scene, otherwise the transform lookup throws.
        MyTarget = GameObject.Find("Player").transform;

        agent.speed = MySpeed = 22f;

        attackPlayer = false;
        Moveme = false;
        agent.SetDestination(MyTarget.position);


        transform.LookAt(MyTarget);
        // The 22 set above is only the starting agent speed; the mission value takes effect when
        // the enemy is over 70 units away.
        MySpeed = MissionData.Instance.EnemySharkSpeed;
    }

    public void MoveMe()
    {
        Moveme = true;
    }


    private void Update()
    {
        // Speed depends on the distance to the player; attack when close.

        if (!attackPlayer)
        {
            // Between 40 and 70 units, and between 20 and 25, no rule applies, so the last set
            // speed carries over.
            if (Vector3.Distance(transform.position, MyTarget.position) > 70f)
            {
                agent.speed = MySpeed;
            }

            if (Vector3.Distance(transform.position, MyTarget.position) < 40f &&
                Vector3.Distance(transform.position, MyTarget.position) > 25f)
            {
                agent.speed = 7.5f;
            }

            if (Vector3.Distance(transform.position, MyTarget.position) <= 20f)
            {
                // Stop Navmesh Follow.  face on player Attack                 
                agent.enabled = false;
                attackPlayer = true;
                agent.speed = 5.5f;
                GetComponent<GameOver_Shark_Attack> ().enabled = true;
                 GetComponent<BoxCollider>().enabled = true;
                Debug.LogError("Shark Attack On Player ");
                GetComponent<Shark_AI>().enabled = false; // Disable Navmesh Follower
            }
        }
    }
}
