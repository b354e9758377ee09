/*
 * Moves a NavMeshAgent around patrol points found under a scene object named Destinations, which
 * are split into an UpSide and a DownSide group. Start collects each side's points with a parallel
 * list of visit flags, then picks a random group and a random point in it. Update steers toward
 * Destination every frame, and on arrival runs WaitForNextPoint, which advances
 * SelectedDestinationCounter and asks ChangeNextDestinationPoint for the next point. When the
 * counter runs past the current side's last point, ChangeInAiGroup moves the agent to a random
 * point on the other side and clears the flags of the side it left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Animal_AI : MonoBehaviour
{

    NavMeshAgent MyNaveMesh;
    
    public bool GrUpAssigned;
    public bool GrDownAssigned;

    public bool PlayerAttackFromBack;
    public bool PlayerAttackFromFront;
    
    public bool ReachOnPosition;
    
    public Transform TempDestinationGroup;
    public Transform Destination;


    public int SelectedDestinationCounter;

    

    public List<Transform> AIGruops;
    public List<Transform> PointsOfUpGroup;
    public List<Transform> PointsOfDownGoup;
    
    /// <summary>
    /// Each flag shares its index with the point at that index in the matching points list, and is
    /// set when that point becomes Destination.
    /// </summary>
    public List<bool> GrUpPointCheck;
    public List<bool> GrDownPointCheck;


    // Use this for initialization

    void Start()
    {
        MyNaveMesh = GetComponent<NavMeshAgent>();

        Transform MyDestinationsGroups = GameObject.Find("Destinations").transform;

        // Every child whose name contains Group is kept in AIGruops, even one naming neither side;
        // only its children named with AIPoint become patrol points.
        foreach (Transform group in MyDestinationsGroups)
        {
            if (group.name.Contains("Group"))
            {
                if (group.name.Contains("UpSide"))
                {
                    foreach (Transform point in group)
                    {
                        if (point.name.Contains("AIPoint"))
                        {
                            PointsOfUpGroup.Add(point);
                            GrUpPointCheck.Add(false);
                            
                        }
                    }
                }

                if (group.name.Contains("DownSide"))
                {
                    foreach (Transform point in group)
                    {
                        if (point.name.Contains("AIPoint"))
                        {
                            PointsOfDownGoup.Add(point);
                            GrDownPointCheck.Add(false);
                        }
                    }
                }
                AIGruops.Add(group);
            }
        }

        
        // Needs at least one group; the integer Random.Range excludes its upper bound, so the
        // index always falls inside the list.
        TempDestinationGroup = AIGruops[Random.Range(0, AIGruops.Count)];

        if (TempDestinationGroup.name.Contains("UpSide"))
        {
            GrUpAssigned = true;
        }

        if (TempDestinationGroup.name.Contains("DownSide"))
        {
            GrDownAssigned = true;
        }

        // Destination stays unset if the chosen group's name has neither UpSide nor DownSide.
        if (GrUpAssigned)
        {
            SelectedDestinationCounter = Random.Range(0, PointsOfUpGroup.Count);
            Destination = PointsOfUpGroup[SelectedDestinationCounter];
            GrUpPointCheck[SelectedDestinationCounter] = true;


        }

        if (GrDownAssigned)
        {
            SelectedDestinationCounter = Random.Range(0, PointsOfDownGoup.Count);
            Destination = PointsOfDownGoup[SelectedDestinationCounter];
            GrDownPointCheck[SelectedDestinationCounter] = true;
        }
        
        MyNaveMesh.SetDestination(Destination.position);

    }




    /// <summary>
    /// Swaps to the other side, starting at a random point there rather than the first one, and
    /// hands the new destination to the agent at once.
    /// </summary>
    void ChangeInAiGroup()
    {
        
        if (TempDestinationGroup.name.Contains("UpSide"))
        {
            // Relies on the child order under Destinations: index 1 is taken as the DownSide group
            // and index 0 as the UpSide group.
            TempDestinationGroup = AIGruops[1];
            GrDownAssigned = true;
            GrUpAssigned = false;
            
            for (int i = 0; i < GrUpPointCheck.Count; i++)
            {
                GrUpPointCheck[i] = false;
            }


            if (GrDownAssigned)
            {

                SelectedDestinationCounter = Random.Range(0, PointsOfDownGoup.Count);
                Destination = PointsOfDownGoup[SelectedDestinationCounter];
                GrDownPointCheck[SelectedDestinationCounter] = true;
            }
            


        }

        else if (TempDestinationGroup.name.Contains("DownSide"))
        {
            TempDestinationGroup = AIGruops[0];
            GrUpAssigned = true;
            GrDownAssigned = false;
            
            for (int i = 0; i < GrDownPointCheck.Count; i++)
            {
                GrDownPointCheck[i] = false;
            }
            

            if (GrUpAssigned)
            {
                SelectedDestinationCounter = Random.Range(0, PointsOfUpGroup.Count);
                Destination = PointsOfUpGroup[SelectedDestinationCounter];
                GrUpPointCheck[SelectedDestinationCounter] = true;
            }
            


        }
        MyNaveMesh.SetDestination(Destination.position);

    }



    /// <summary>
    /// Only logs the attack flags; it changes no point order or destination.
    /// </summary>
    void ChangeCurrentGroupNextPointsOrder()
    {
        if (PlayerAttackFromBack)
        {
            Debug.Log("PlayerAttackFromBack = "+PlayerAttackFromBack+"\n Change Next Point Order");
            
        }

        if (PlayerAttackFromFront)
        {
            Debug.Log("PlayerAttackFromFront = " + PlayerAttackFromFront + "\n Change Next Point Order");

        }
    }


    /// <summary>
    /// The counter walks points in list order from wherever it was placed; for example, with four
    /// UpSide points and a start at 2, arrivals give 3, then 4, which is out of range and swaps
    /// sides.
    /// </summary>
    void ChangeNextDestinationPoint()
    {
        if (TempDestinationGroup.name.Contains("UpSide"))
        {
            
            if(SelectedDestinationCounter < PointsOfUpGroup.Count)
            {
                Destination = PointsOfUpGroup[SelectedDestinationCounter];
                GrUpPointCheck[SelectedDestinationCounter] = true;
            }
            else
            {
                ChangeInAiGroup();
            }

            
        }

        if (TempDestinationGroup.name.Contains("DownSide"))
        {
            if(SelectedDestinationCounter<PointsOfDownGoup.Count)
            {
                Destination = PointsOfDownGoup[SelectedDestinationCounter];
                GrDownPointCheck[SelectedDestinationCounter] = true;
            }
            else
            {
                ChangeInAiGroup();
            }
        }
    }
    /// <summary>
    /// The agent is stopped while waiting, and ReachOnPosition is flipped back to false only at the
    /// end, so Update cannot start a second wait for the same arrival.
    /// </summary>
    IEnumerator WaitForNextPoint(float HideHereForSecounds)
    {
        MyNaveMesh.Stop();
        yield return new WaitForSeconds(HideHereForSecounds);
        Debug.Log("HideTimeCompleted So Go To Next Point");
        MyNaveMesh.Resume();
        // The counter moves past the point just reached before the next point is chosen from it.
        SelectedDestinationCounter++;
        ChangeNextDestinationPoint();
        ReachOnPosition = !ReachOnPosition;
    }


    // Update is called once per frame
    void Update()
    {
        // Setting this every frame is what gives the agent a Destination chosen by
        // ChangeNextDestinationPoint, which does not call SetDestination itself.
        MyNaveMesh.SetDestination(Destination.position);
        
        // Within 5 units counts as arrived; the flag stops this from firing again on later frames
        // while the agent is still close.
        if (Vector3.Distance(transform.position, Destination.position) <= 5f && ReachOnPosition==false)
        {
            ReachOnPosition = !ReachOnPosition;
            StartCoroutine(WaitForNextPoint(0f));
        }

        

    }
   
}
