// Plain stand-in for the Unity engine: plays the states that Host gives it, placeholder clips with
// a length and, where there is one, the method their event calls at the clip's end. A bool set
// true plays the state of that name (from the state Host names, if any); set false, it goes back
// to the default state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        internal Dictionary<string, (float length, string clipEvent, string from)> states =
            new Dictionary<string, (float, string, string)>();
        internal string defaultState;
        internal string state;
        private float clipTime;
        private bool ended;

        public void Play(string stateName) {
            if (!states.ContainsKey(stateName)) {
                Debug.Log($"{name}: no animator state {stateName}");
                return;
            }
            state = stateName;
            clipTime = 0;
            ended = false;
        }

        public void SetBool(string parameter, bool value) {
            if (value && states.TryGetValue(parameter, out var boolState) && (boolState.from == null || boolState.from == state)) {
                Play(parameter);
            } else if (!value && state == parameter) {
                Play(defaultState);
            }
        }

        internal override void toggled(bool on) {
            if (on && defaultState != null) {
                Play(defaultState);
            }
        }

        internal void advance(float deltaTime) {
            if (state == null || ended) {
                return;
            }
            clipTime += deltaTime * speed;
            if (clipTime >= states[state].length) {
                ended = true;
                if (states[state].clipEvent != null) {
                    Host.send(gameObject, states[state].clipEvent);
                }
            }
        }
    }
}
