/*
 * Schedules its game object for destruction timeAlive seconds after each time it is enabled.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    [SerializeField] private float timeAlive;

    private void OnEnable() {
        Destroy(gameObject, timeAlive);
    }
}
