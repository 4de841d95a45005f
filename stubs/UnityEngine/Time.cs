// Stand-in for Unity's Time: the host's frame step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
