/*
 * Moves the object along world X and Z while arrow keys are held, at Speed units per second scaled
 * by frame time.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour {

	public float Speed = 3.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Each key is checked separately, so opposite keys cancel and two adjacent keys give a
		// diagonal about 1.41 times Speed.
		if (Input.GetKey (KeyCode.UpArrow)) {
		
			// At Speed 3 and 60 frames per second, each frame adds 0.05 units along Z.
			transform.position += 
			new Vector3(0.0f,0.0f,1.0f) * Speed * Time.deltaTime;
		}
						if (Input.GetKey (KeyCode.DownArrow)) {
								
								transform.position += 
								new Vector3(0.0f,0.0f,-1.0f) * Speed * Time.deltaTime;
						}
						if (Input.GetKey (KeyCode.LeftArrow)) {
							
							transform.position += 
							new Vector3(-1.0f,0.0f,0.0f) * Speed * Time.deltaTime;
					}
						if (Input.GetKey (KeyCode.RightArrow)) {
						
						transform.position += 
						new Vector3(1.0f,0.0f,0.0f) * Speed * Time.deltaTime;
				}
		}
}
