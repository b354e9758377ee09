using UnityEngine;

public class CameraController : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // The value is local and unused.
        float ratio = 8.815789f;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
