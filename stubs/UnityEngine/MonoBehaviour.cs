// Plain stand-in for the Unity engine: the base of the scripts. Their messages (Awake, OnEnable,
// Start, Update, ...) are called by name, private ones included, by Host.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) {
            Host.startRoutine(this, routine);
        }

        public void StopAllCoroutines() {
            foreach (Routine routine in Host.routines) {
                if (routine.owner == (object)this && routine.steps != null) {
                    routine.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time) {
            Host.routines.Add(new Routine { owner = this, method = methodName, due = Host.time + time, frame = Host.frame });
        }

        internal override void activated() {
            if (!awoken) {
                awoken = true;
                Host.send(this, "Awake");
            }
            base.activated();
        }

        internal override void toggled(bool on) {
            Host.send(this, on ? "OnEnable" : "OnDisable");
        }
    }
}
