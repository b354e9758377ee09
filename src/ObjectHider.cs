/*
 * After four seconds, unless autoHide is cleared, this object deactivates itself. An object named
 * LUCKYPOINT first adds 222 to the stored score and bumps a pickup counter. HideObject deactivates
 * a separate referenced object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectHider : MonoBehaviour {

public  GameObject objectToHide;
public bool autoHide=true;
	// Use this for initialization
	void Start ()
	{
	    if (autoHide)
        {
            StartCoroutine(HideMe());
        }
    }


    IEnumerator HideMe()
    {
        yield return new WaitForSeconds(4f);

        // The bonus depends on the exact object name, so renaming the object in the scene turns
        // the reward off.
        if (this.gameObject.name == "LUCKYPOINT")
        {
            PlayerPrefs.SetInt(SharedPreferences.PlayerScore, PlayerPrefs.GetInt(SharedPreferences.PlayerScore) + 222);
            PlayerPrefs.SetInt("LuckyPointCounter", PlayerPrefs.GetInt("LuckyPointCounter") + 1);
        }
        this.gameObject.SetActive(false);

    }

    public void HideObject()
    {
        objectToHide.SetActive(false);

    }
}
