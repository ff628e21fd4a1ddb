// Plain stand-in for the Unity engine: particles are placeholder art; only playing and looping are kept.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        internal bool playing = true;
        internal bool loop = true;

        public MainModule main => new MainModule(this);

        public void Play() {
            playing = true;
        }

        public void Stop() {
            playing = false;
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) {
                this.system = system;
            }

            public bool loop { get => system.loop; set => system.loop = value; }
        }
    }
}
