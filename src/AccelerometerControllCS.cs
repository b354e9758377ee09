/*
 * Turns device tilt into a 2D input axis: Start records the resting acceleration, each Update
 * measures how far the current reading has moved from it and scales that by frame time, and
 * Accelro_meter hands out the latest result.
 */
using UnityEngine;

public class AccelerometerControllCS : MonoBehaviour {

	public bool isCalling = false;
	private float xatstart;
	private float yatstart;
	private float aimVertRaw;
	private float aimHorzRaw;
	private float aimHorz;
	private float aimVert;
	public float speed = 10.0f;
	public Vector3 dir=Vector3.zero;
	public float horzAimSpeed = 20.0f;
	public float vertAimSpeed = 100.0f;
	public float aimSensitivity = 1.0f;
	private float myXaceel;
	private float myYaceel;
	private Vector2 Axis=Vector2.zero;
	private	float smoothSpeed = 1.0f;
	// Use this for initialization
	void Start () {
		xatstart=Input.acceleration.x;
		yatstart=Input.acceleration.y;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 operating=Vector3.zero;
		// The dead zone tests the raw reading, not its deviation from the start value.
		if(Input.acceleration.x>.03f||Input.acceleration.x<-.03f)
		{
			operating.z=Input.acceleration.x-xatstart;
			isCalling=true;
			
			}
		if(Input.acceleration.y>.03f||Input.acceleration.y<-.03f)
		{	
			operating.x=-(Input.acceleration.y-yatstart);
			isCalling=true;
			
		}
		else if(Input.acceleration.x<=.03f&&Input.acceleration.x>=-.03f)
			isCalling=false;
		// For example, a deviation of 0.1 at 0.02 seconds per frame gives 0.1 * 0.02 * 450 = 0.9.
		operating*=Time.deltaTime*450;
		Axis=new Vector2(operating.z,operating.x);
	}
	public Vector2 Accelro_meter()
	{
		return Axis;
	}
}
