// Stand-in for Unity's Application: platform and data folder come from the host; Quit stops its loop.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get { return Player.Platform; } }
        public static string persistentDataPath { get { return Player.PersistentDataPath; } }
        public static void Quit() { Player.RequestQuit(); }
    }
}
