// Plain stand-in for the Unity engine: as the stand-in for the browser, an opened url prints a
// line; quitting takes place at the end of the frame.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url) {
            System.Console.WriteLine($"open url {url}");
        }

        public static void Quit() {
            Host.quitRequested = true;
        }
    }
}
