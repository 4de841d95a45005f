// Stand-in for Unity's immediate-mode GUI: a button is clicked when the host has pressed its text.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return Player.ConsumeGuiPress(text); }
    }
}
