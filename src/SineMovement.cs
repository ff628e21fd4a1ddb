using UnityEngine;

public class SineMovement : MonoBehaviour
{
    [SerializeField] private float m_speed = 1f;
    [SerializeField] private Vector3 targetPosition;
    [SerializeField] private float m_amplitude = 1f;
    [SerializeField] private float m_period = 1f;
    Vector3 m_centerPosition;

    float m_degrees;
    
    

    private void OnEnable() {
        // Integer Random.Range gives a speed from 8 to 14, re-rolled on each enable.
        m_speed = UnityEngine.Random.Range(8, 15);
    }

    void Start()
    {
        // The target gets whole numbers: x from -5 to 4 and y from -11 to 10.
        targetPosition.x = UnityEngine.Random.Range(-5, 5);
        targetPosition.y = UnityEngine.Random.Range(-11, 11);
        m_centerPosition = transform.position;

        // Vector3.Angle is unsigned (0 to 180), so this turn always goes the same way about Z.
        if (targetPosition != Vector3.zero ) { // If there is a target
            Vector3 w = gameObject.transform.right.normalized;
            Vector3 v = (targetPosition - gameObject.transform.position).normalized;
            
            gameObject.transform.Rotate(Vector3.forward, Vector3.Angle(w, v));
        }
    }
    /// <summary>
    /// The center moves along transform.right, and the sine offset is then added on world Y.
    /// </summary>
    void Update()
    {
        /**
          Animate position of the object along a sine wave
        */
        float deltaTime = Time.deltaTime;
        /**
            Move our center position over time
         */
        m_centerPosition += deltaTime * m_speed * gameObject.transform.right;


        /**
         Animate our degrees values based upon our function parameters
        */
        float degreesPerSecond = 360f / m_period;
        // Repeat keeps degrees in [0, 360). With a period of 1, the object makes one full wave per
        // second.
        m_degrees = Mathf.Repeat(m_degrees + deltaTime * degreesPerSecond, 360f);



        //Get our radians
        float heightRadians = m_degrees * Mathf.Deg2Rad;


        //Calculate our offset on the y axis
        Vector3 offset = new Vector3(0, m_amplitude * Mathf.Sin(heightRadians), 0);


        //Apply the sine wave motion to our final position
        transform.position = m_centerPosition + offset;
    }

}
