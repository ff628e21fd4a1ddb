using UnityEngine;

/// <summary>
/// The camera-shake receiver on the main camera. Stress adds to a trauma value in [0, 1] that
/// decays back to 0; each frame the camera is offset from where it started by an amount that grows
/// with trauma squared.
/// </summary>
public class StressReceiver : MonoBehaviour
{
    [SerializeField] private float maximumOffset = 0.5f;
    [Tooltip("Trauma lost per second")]
    [SerializeField] private float traumaDecay = 1f;
    private float trauma;
    private Vector3 restPosition;

    private void Awake() {
        restPosition = transform.localPosition;
    }

    public void InduceStress(float stress) {
        trauma = Mathf.Clamp01(trauma + stress);
    }

    private void Update() {
        float shake = trauma * trauma * maximumOffset;
        transform.localPosition = restPosition + new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
        trauma = Mathf.Clamp01(trauma - traumaDecay * Time.deltaTime);
    }
}
