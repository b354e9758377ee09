using UnityEngine;
using UnityEngine.Advertisements;



public class StartAppBackPlugin : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartApp.StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // The back key quits only when onBackPressed returns false for this object's name.
            if (!StartApp.StartAppWrapper.onBackPressed(this.gameObject.name))
            {
                exit();
            }
        }
    }

    private void exit()
    {
        Application.Quit();
    }
}
