using UnityEngine;

public class Gun_Rotation : MonoBehaviour {

    public float Speed;
	// Use this for initialization
	void Start () 
    {
        if (Application.loadedLevel == 0)
        {
            // The first scene turns the preview more slowly; the speed is in degrees per frame, so
            // the real speed depends on frame rate.
            Speed = 2.22f;
           
        }
        else
        {
            Speed = 5f;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Rotates about the local Y axis by Speed degrees each frame.
        gameObject.transform.Rotate(0, Speed, 0);
	}
}
