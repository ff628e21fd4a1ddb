/*
 * Orbits its object about the world origin, more slowly as the vortex holds more blurs and as
 * inverseScale rises.
 */
using UnityEngine;

public class RotateAroundWorldCenter : MonoBehaviour {
    private int direction = -1;
    private int inverseScale = 1;
    private int scale = 70;
    private Vortex vortex;
    private void Start() {
        vortex = FindObjectOfType<Vortex>();
    }

    private void Update() {
        
        // Speed is 70 minus the vortex blur count minus inverseScale / 0.88. For example, 10 blurs
        // with inverseScale 2 give about 57.7 degrees per second. Once this value is zero or less,
        // the object does not rotate.
        if (vortex && scale - vortex.getNumberOfBlurs() - inverseScale / 0.88f > 0)
        {
            gameObject.transform.RotateAround(Vector3.zero, gameObject.transform.forward,
                Time.deltaTime * direction * (scale - vortex.getNumberOfBlurs() - inverseScale / 0.88f));
        }
    }

    public void setInverseScale(int invScale) {
        this.inverseScale = invScale;
    }

    public void setDirection(int direction) {
        this.direction = direction;
    }
}
