// Plain stand-in for the Unity engine: a circle trigger; Host sends OnTriggerEnter2D when two start
// to overlap.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }
}
