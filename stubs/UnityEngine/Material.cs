// Plain stand-in for the Unity engine: a material, placeholder art that keeps the floats set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) {
            floats[propertyName] = value;
        }
    }
}
