/*
 * Toggles the required Light in a coroutine that runs for the object's lifetime, waiting at least
 * time seconds between toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour {

    public float time = 0.05f; //seconds between light change.

    float timer;
    void Start () {
        timer = time;
        StartCoroutine("Flicker");
    }

    IEnumerator Flicker() {
        while (true) {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
            // Counts down by frame time and yields once per frame; the do-while waits at least one
            // frame even when time is zero or less.
            do {
                timer -= Time.deltaTime;
                yield return null;
            } while (timer>0);
            timer = time;
            
        }
    }

}
