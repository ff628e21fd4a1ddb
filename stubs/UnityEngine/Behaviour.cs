// Plain stand-in for the Unity engine: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled {
            get => isEnabled;
            set {
                if (isEnabled != value) {
                    isEnabled = value;
                    if (awoken && !destroyed && gameObject.activeInHierarchy) {
                        toggled(value);
                    }
                }
            }
        }

        internal override void activated() {
            base.activated();
            if (isEnabled) {
                toggled(true);
            }
        }

        internal override void deactivated() {
            if (isEnabled && awoken) {
                toggled(false);
            }
        }

        internal virtual void toggled(bool on) {
        }
    }
}
