/*
 * Moves a ship marker along a level map toward the next mission's point. Start places the ship on
 * the marker before NextMissionNum, parents it to the next marker, picks a stop point offset from
 * that marker and turns the ship to face it. Update glides the ship to the stop point. It re-runs
 * Start once when the levelnexttrue field and the flag stored after a win are both set.
 */
using UnityEngine;

public class LevelScreenShipMovement : MonoBehaviour
{
    public Transform target;
    private Vector3 stopPosition; 
    public bool levelnexttrue = false;
    private Vector3 heading;
    private float angle;
    public Transform[] ShipLevelDestination;
    float speed = 44;
    public int index;

    // Use this for initialization
    void Start()
    {
        index = PlayerPrefs.GetInt("NextMissionNum");

        if (index > 0)
        {
            // The target is element n for index n, so an index up to 20 needs at least 21 entries.
            // Index 0 keeps the ship's scene position.
            transform.position = ShipLevelDestination[index - 1].position;
        }
        
      
            if (index > 20)
            {
                Debug.LogError("GameEnd");
                // Past the last level the ship stays at the last cleared marker.
                stopPosition = transform.position;
                return;
            }

            target = ShipLevelDestination[index];
            // Assigning parent keeps the world position, so the ship does not jump, but it then
            // moves with the marker.
            gameObject.transform.parent = target.transform;

            // The offsets place the ship beside the marker rather than on it. Indexes 0, 1, 4 and
            // 20 fall to the final else, 50 units to the left.
            if (index == 5 || index == 18)
            {
                stopPosition = new Vector3(target.position.x, target.position.y - 50, target.position.z);
            }

            else if (index == 6 || index == 8)
            {
                stopPosition = new Vector3(target.position.x + 50, target.position.y - 30, target.position.z);
            }

            else if (index == 7)
            {
                stopPosition = new Vector3(target.position.x + 50, target.position.y + 30, target.position.z);
            }

            else if (index == 9)
            {
                stopPosition = new Vector3(target.position.x + 30, target.position.y - 50, target.position.z);
            }
            else if (index == 10)
            {
                stopPosition = new Vector3(target.position.x - 50, target.position.y - 40, target.position.z);
            }
            else if (index == 11 || index == 12 || index == 13 || index == 14)
            {
                stopPosition = new Vector3(target.position.x - 50, target.position.y, target.position.z);
            }
            else if (index == 15)
            {
                // Up Middle
                stopPosition = new Vector3(target.position.x, target.position.y + 40, target.position.z);
            }
            else if (index == 16)
            {
                stopPosition = new Vector3(target.position.x - 40, target.position.y + 30, target.position.z);
            }

            else if (index == 17 || index == 19)
            {
                stopPosition = new Vector3(target.position.x - 40, target.position.y - 30, target.position.z);
            }
            else if(index == 2 || index ==3)
            {
                stopPosition = new Vector3(target.position.x - 75, target.position.y, target.position.z);
            }
            else 
            {
                stopPosition = new Vector3(target.position.x - 50, target.position.y, target.position.z);
            }


            heading = (target.position - transform.position).normalized;
            // A heading of (1, 1) gives 45 degrees. The ship is turned about z only, toward the
            // marker centre rather than the stop point.
            angle = Mathf.Atan2(heading.y, heading.x) * Mathf.Rad2Deg;
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(0, 0, angle);
            transform.rotation = rotation;
        
    }
    // Update is called once per frame
    void Update()
    {
        if (levelnexttrue && PlayerPrefs.GetInt("levelnexttrue") == 1)
        {
            // Clearing the field first makes the re-run happen only once; Start then reads
            // NextMissionNum again for the new target.
            levelnexttrue = !levelnexttrue;
            Start();
        }

        var step = speed * Time.deltaTime;
        // MoveTowards never overshoots, so the ship settles on stopPosition at 44 units per
        // second, about 0.73 units per frame at 60 frames per second.
        transform.position = Vector3.MoveTowards(transform.position, stopPosition, step);
    }
}
