/*
 * Each frame moves this object onto the target, multiplying only the target's y by height.
 */
using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour
{

    public Transform target;
    public float height = 1f;

    void Update()
    {
        Vector3 manPos = new Vector3(target.position.x, target.position.y * height, target.position.z);
        transform.position = manPos;
    }
}
