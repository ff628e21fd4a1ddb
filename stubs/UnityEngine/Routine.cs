// Plain stand-in for the Unity engine: a running coroutine, or a pending Invoke when steps is null.
using System.Collections;

namespace UnityEngine
{
    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public string method;
        public double due;
        public int frame;
        public bool done;
    }
}
