/*
 * Plays the particle system for a random span, stops it for another, then marks ready; Holder,
 * polled every 1.5 seconds, restarts the cycle.
 */
using UnityEngine;
using System.Collections;

using System;

public class REmitter : MonoBehaviour {

    private ParticleSystem pS;
    private bool isReady;

    public int minSec = 1;
    public int maxSec = 12;

    // Use this for initialization
    void Start ()
    {
        pS = GetComponent<ParticleSystem>();

        StartCoroutine(Timer());
        InvokeRepeating("Holder", 0f, 1.5f);
    }

    IEnumerator Timer()
    {
        isReady = false;
        pS.Play(true);
        // Integer Range excludes maxSec, so with defaults 1 and 12 each span lasts 1 to 11
        // seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(minSec, maxSec));
        pS.Stop(true);
        yield return new WaitForSeconds(UnityEngine.Random.Range(minSec, maxSec));
        isReady = true;
    }

    void Holder ()
    {
        if (isReady)
        {
            StartCoroutine(Timer());
        }
    }
}
