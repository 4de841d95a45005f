/*
 * A navigation button that can be clicked from code (the Android back key does so), and the two
 * states of a settings toggle.
 */
namespace Com.Cyvotix.FlipTheBoard.UI
{
    public interface IButtonOnClick
    {
        void OnClick();
    }

    public enum ToggleState
    {
        On,
        Off
    }
}
