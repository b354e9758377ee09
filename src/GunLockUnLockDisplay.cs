/*
 * Turns locked gun badges into owned badges once a gun becomes usable. Each frame it checks guns 2
 * to 5 independently against a "canUseGunN" string in PlayerPrefs. When one qualifies, it swaps
 * the scene objects that show lock, recommendation and ownership.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunLockUnLockDisplay : MonoBehaviour {

   
    public GameObject Gun2Lock, Gun2Owned, Gun2Recom;
    public GameObject Gun3Lock, Gun3Owned, Gun3Recom;
    public GameObject Gun4Lock, Gun4Owned, Gun4Recom;
    public GameObject Gun5Lock, Gun5Owned, Gun5Recom;

	// Use this for initialization
	void Start () {
        

	}	
	
	void Update ()
    {
        
        #region Gun 2

        // The swap needs both the lock and the recommendation object to be active in the
        // hierarchy, so a hidden parent delays it. Once the lock is off, this gun is skipped on
        // later frames.
        if (Gun2Lock.activeInHierarchy.Equals(true))
        {
            if (Gun2Recom.activeInHierarchy.Equals(true) && PlayerPrefs.GetString("canUseGun2") == "true")
            {
                Gun2Lock.SetActive(false);
                Gun2Recom.SetActive(false);
                Gun2Owned.SetActive(true);
            }
        }

        #endregion

        #region Gun 3

        if (Gun3Lock.activeInHierarchy.Equals(true))
        {
            if (Gun3Recom.activeInHierarchy.Equals(true) && PlayerPrefs.GetString("canUseGun3") == "true")
            {
                Gun3Lock.SetActive(false);
                Gun3Recom.SetActive(false);
                Gun3Owned.SetActive(true);
            }
        }

        #endregion

        #region Gun4
        if (Gun4Lock.activeInHierarchy.Equals(true))
        {
            if (Gun4Recom.activeInHierarchy.Equals(true) && PlayerPrefs.GetString("canUseGun4") == "true")
            {
                Gun4Lock.SetActive(false);
                Gun4Recom.SetActive(false);
                Gun4Owned.SetActive(true);
            }
        }
        #endregion
        #region Gun5
        if (Gun5Lock.activeInHierarchy.Equals(true))
        {
            if (Gun5Recom.activeInHierarchy.Equals(true) && PlayerPrefs.GetString("canUseGun5") == "true")
            {
                Gun5Lock.SetActive(false);
                Gun5Recom.SetActive(false);
                Gun5Owned.SetActive(true);
            }
        }
        #endregion

	
	}
}
