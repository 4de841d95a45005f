// Stand-in for Unity's RuntimePlatform and KeyCode enums (the members the game uses).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
