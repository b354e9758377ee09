// Stand-ins for the engine's standard assets that the game uses: the first-person controller
// scripts and iTween. Not their code: the controllers are only switched on and off by the game;
// iTween's punch knocks an object by the amount and lets it swing back, decaying, over the time.
using UnityEngine;

public sealed class FPSController : MonoBehaviour { }

public sealed class FPSInputControllerMobile : MonoBehaviour { }

public sealed class iTween : MonoBehaviour
{
    Vector3 amount, origin;
    float time, elapsed;
    bool scale;

    public static void PunchPosition(GameObject target, Vector3 amount, float time) { Punch(target, amount, time, false); }

    public static void PunchScale(GameObject target, Vector3 amount, float time) { Punch(target, amount, time, true); }

    static void Punch(GameObject target, Vector3 amount, float time, bool scale)
    {
        foreach (var running in target.GetComponents<iTween>())
            if (running.scale == scale) running.Finish();
        var tween = target.AddComponent<iTween>();
        tween.amount = amount;
        tween.time = time;
        tween.scale = scale;
        tween.origin = scale ? target.transform.localScale : target.transform.localPosition;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            Finish();
            return;
        }
        float t = elapsed / time;
        Vector3 offset = amount * (Mathf.Sin(t * Mathf.PI * 6f) * (1f - t));
        if (scale) transform.localScale = origin + offset;
        else transform.localPosition = origin + offset;
    }

    void Finish()
    {
        if (scale) transform.localScale = origin;
        else transform.localPosition = origin;
        Destroy(this);
    }
}
