/*
 * Grows its object in accelerating steps until its x scale reaches 4, then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyerRing : MonoBehaviour {
    void Start() {
        StartCoroutine(scale());
    }

    private IEnumerator scale() {
        float scale = 10;
        float acceleration = 0;
        
        while (transform.localScale.x < 4f) {
            // With scale 10, each step waits 0.01 seconds and adds 0.001 plus a tenth of the
            // acceleration, and the acceleration itself rises by 0.007 per step.
            yield return new WaitForSeconds(.1f / scale);
            transform.localScale += new Vector3(.01f + acceleration, .01f + acceleration, .01f + acceleration) / scale;
            acceleration += 0.07f / scale;
        }
        Destroy(gameObject);
    }
}
