// Stand-in for Unity's RuntimePlatform and KeyCode enums (the members the game uses).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public enum KeyCode
    {
        Escape
    }
}
