/*
 * LoadScene loads the named scene with Application.LoadLevel, replacing the current scene.
 */
#region

using UnityEngine;

#endregion

public class ScreenChanger : MonoBehaviour
{
    public void LoadScene(string name)
    {
        Application.LoadLevel(name);
    }
}
