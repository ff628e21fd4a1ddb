// Plain stand-in for the Unity engine: as the stand-in for the audio device, a played sound prints
// a line with its clip and pitch.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public void Play() {
            System.Console.WriteLine($"sound {clip?.name} pitch {pitch:0.###}");
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
            System.Console.WriteLine($"sound {clip?.name} pitch 1");
        }
    }
}
