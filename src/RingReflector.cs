/*
 * Spawned by Ring on a click at the ring's position and scale. It grows slightly and is removed by
 * an animation event, and ESC switches it to its RingReflectorESC animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RingReflector : MonoBehaviour
{
    void Start()
    {
        // The target is 0.05 above the starting x scale; in 0.01 steps that takes about five
        // waits.
        StartCoroutine(rescale(gameObject.transform.localScale.x + 0.05f));

    }
    
    public IEnumerator rescale(float finalScale) {
        while (transform.localScale.x < finalScale) {
            yield return new WaitForSeconds(Time.deltaTime);
            if (this == null || gameObject == null) {
                yield break;
            }
            gameObject.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
        }
    }

    private void DestroySelfAnimEvent() {
        Destroy(gameObject);
    }

    private void OnEnable() {
        SampleScene.escPressed += onESCPressed;
    }

    private void OnDisable() {
        SampleScene.escPressed -= onESCPressed;
    }

    private void onESCPressed() {
        GetComponent<Animator>().Play("RingReflectorESC");
    }
    
}
