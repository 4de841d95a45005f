// Stand-in for Unity's Time: the host's frame step and the game time it adds up to.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Player.time; } }
    }
}
