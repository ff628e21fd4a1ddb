/*
 * Shakes the camera 0.2 seconds after each blur destruction by passing a distance-scaled stress to
 * the camera's StressReceiver.
 */
using UnityEngine;

public class TraumaInducer : MonoBehaviour
{
    [Tooltip("Maximum stress the effect can inflict upon objects Range([0,1])")]
    public float MaximumStress = 0.2f;
    [SerializeField] private GameObject mainCamera;

    public void shakeCamera() {
        
        GameObject target = this.mainCamera;
        
        var stressReceiver = target.GetComponent<StressReceiver>();
        // Distance is clamped to the range 0 to 1. Stress is therefore MaximumStress at zero
        // distance and 0 at a distance of 1 or more; at 0.5 it is 0.75 × 0.2 = 0.15.
        var distance = Mathf.Clamp01((Vector3.Distance(transform.position, target.transform.position)));
        var stress = (1.0f - Mathf.Pow(distance,2.0f)) * MaximumStress;
        
        stressReceiver.InduceStress(stress);
    }

    private void OnEnable() {
        Blur.blurDestroyed += shakeCameraDelay;
    }

    private void OnDisable() {
        Blur.blurDestroyed -= shakeCameraDelay;
    }

    private void shakeCameraDelay() {
        Invoke(nameof(shakeCamera), 0.2f);
    }
}
