using UnityEngine;

/// <summary>
/// Switches the deer from wandering to its flight AI.
/// </summary>
public class AfterMissedFireHandler : MonoBehaviour
{
    public void ActiveAiOnCondition()
    {
        GetComponent<MDEER_Movement>().enabled = false;
        GetComponent<NavMeshAgent>().enabled = true;
        GetComponent<Deer_AI>().enabled = true;
    }
}
