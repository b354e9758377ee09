/*
 * While C is held, a double-resolution screenshot is saved to a numbered file every frame. The
 * counter is kept in PlayerPrefs, so numbering continues across runs.
 */
using UnityEngine;
public class Scrren_Shoot : MonoBehaviour
{
    int screenshotNumber;

    // Use this for initialization
    void Start()
    {
        screenshotNumber = PlayerPrefs.GetInt("Sreen_shoot");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.C))
        {
            Application.CaptureScreenshot("Assets/SS/Screen_Shoots" + screenshotNumber + ".png", 2);
            screenshotNumber = screenshotNumber + 1;
            PlayerPrefs.SetInt("Sreen_shoot", screenshotNumber);

        }
    }
}
