/*
 * Simulates wind by passing a screen-scaled aim offset to the sibling GunHanddle, updating the
 * speed label and turning a compass needle. Whenever isWind is false, Update runs
 * CalculateWindDirection, which feeds CalculateWindSpeed. That applies the offset and starts a
 * coroutine that clears isWind after five seconds, so the wind is recomputed on that cycle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// WIND MANAGER.
/// </summary>

public class WindManager : MonoBehaviour
{
	/// <summary>
	/// The chosen level is both the offset multiplier and the MPH value shown.
	/// </summary>
	public int[] windSpeedLevels = { 0, 1 , 2 , 3 };
    public static int distanceScaleFactor;

	private GunHanddle gunHandle;
	private bool    isWind;
	public GameObject compassNeedle;
	public Text WindSpeedText;
	private int count;
	private Vector3 newRotationAngle;

    // At design time canvas scale is 1340 x 750
    private Vector2 baseScreenScale = new Vector2(1340, 750);
    private Vector2 currentScreenScale;
    private float XScaleFactor;
    private float YScaleFactor;
    enum WindDirection
    {
        NONE,EAST,WEST,SOUTH,NORTH
    };
	void Start ()
	{
		isWind = false;
		gunHandle = gameObject.GetComponent<GunHanddle> ();
		WindSpeedText.text = "Wind Speed : " + "0" + " MPH";
	    currentScreenScale = new Vector2(Screen.width,Screen.height);
	    // These are ratios of the real screen to the 1340 x 750 design size; a 2680 x 1500 screen
	    // gives 2 for both.
	    XScaleFactor = currentScreenScale.x/baseScreenScale.x;
	    YScaleFactor = currentScreenScale.y/baseScreenScale.y;

    }
	void Update ()
	{
		if (isWind == false) 
		{
			isWind = true;
			CalculateWindDirection ();
		}
		else 
		{
			// count is set once and never reset, so this call runs only on the first frame after
			// the first cycle starts; later turns come from CalculateWindSpeed.
			if (count == 0) 
			{
				count = 1;
				LerpNeedle ();
			}	
		}
	}

	void CalculateWindDirection ()
	{
		// Integer Random.Range excludes its maximum, so this yields 0 and the switch takes EAST;
		// equal bounds below return 1.
		int random = Random.Range (0, 1);
		int speed = Random.Range (1, 1);
		WindDirection windDirection=WindDirection.NONE;

	    switch (random)
	    {
            case 0:
	            windDirection = WindDirection.EAST;
	            break;
            case 1:
                windDirection = WindDirection.WEST;
                break;
            case 2:
                windDirection = WindDirection.NORTH;
                break;
            case 3:
                windDirection = WindDirection.SOUTH;
                break;
            default:
                windDirection = WindDirection.NONE;
                break;
	    }
		CalculateWindSpeed (speed, windDirection);
	}

	void CalculateWindSpeed (int speed, WindDirection windDirection)
	{
	    switch (windDirection)
	    {
            case WindDirection.EAST:
                // Only east also multiplies by the static distanceScaleFactor; at level 1 with
                // XScaleFactor 2 the x offset is -2 times that factor.
                gunHandle.OffsetAdjust(new Vector2(-windSpeedLevels[speed]*XScaleFactor* distanceScaleFactor, 0));
                newRotationAngle= new Vector3(0, 0, -90);
                WindSpeedText.text = "Wind Speed : " + windSpeedLevels[speed] + " MPH";
                break;
            case WindDirection.WEST:
                gunHandle.OffsetAdjust(new Vector2(windSpeedLevels[speed]*XScaleFactor, 0));
                newRotationAngle= new Vector3(0, 0, 90);
                WindSpeedText.text = "Wind Speed : " + windSpeedLevels[speed] + " MPH";
                break;
            case WindDirection.SOUTH:
                gunHandle.OffsetAdjust(new Vector2(0, -windSpeedLevels[speed]*YScaleFactor));
                newRotationAngle= new Vector3(0, 0, 180);
                WindSpeedText.text = "Wind Speed : " + windSpeedLevels[speed] + " MPH";
                break;
            case WindDirection.NORTH:
                gunHandle.OffsetAdjust(new Vector2(0, windSpeedLevels[speed]*YScaleFactor));
                newRotationAngle= new Vector3(0, 0, 0);
                WindSpeedText.text = "Wind Speed : " + windSpeedLevels[speed] + " MPH";
                break;
            case WindDirection.NONE:
                gunHandle.OffsetAdjust(new Vector2(0, 0));
                newRotationAngle= new Vector3(0, 0, 0);
                WindSpeedText.text = "Wind Speed : 0 MPH";
                break;
        }
		StartCoroutine (ManipulateWindTime ());
        LerpNeedle();
    }
	// Lerp needle to new rotation.
	void LerpNeedle()
	{
	    // Slerp with t of 1 returns the target, so the needle jumps straight to the new angle.
	    compassNeedle.GetComponent<RectTransform>().localEulerAngles = Vector3.Slerp(
	        compassNeedle.GetComponent<RectTransform>().localEulerAngles, newRotationAngle, 1);
	}
	// Wind time.
	IEnumerator ManipulateWindTime()
	{
		// Equal integer bounds give 5, so each wind state lasts five seconds.
		yield return new WaitForSeconds (Random.Range (5, 5));
		isWind = false;
	}
}
