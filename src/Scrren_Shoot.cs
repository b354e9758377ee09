using UnityEngine;
public class Scrren_Shoot : MonoBehaviour
{
    int no;

    // Use this for initialization
    void Start()
    {
        no = PlayerPrefs.GetInt("Sreen_shoot");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.C))
        {
            // Runs every frame C is held; the counter is saved so file names continue across
            // sessions.
            Application.CaptureScreenshot("Assets/SS/Screen_Shoots" + no + ".png", 2);
            no = no + 1;
            PlayerPrefs.SetInt("Sreen_shoot", no);

        }
    }
}
