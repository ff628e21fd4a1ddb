/*
 * Turns its object about the world origin by 3 degrees per frame in the serialized direction,
 * regardless of frame time.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class RotateAroundWorldCenterConstant : MonoBehaviour
{
    [SerializeField] private int direction = 1;
    private float customSpeed;
    
    
    private void Update() {
        
        gameObject.transform.RotateAround(Vector3.zero, gameObject.transform.forward,   direction * 3);
    }
}
