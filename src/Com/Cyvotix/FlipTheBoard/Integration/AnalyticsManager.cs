/*
 * Tells Flurry when the player leaves the game and when a page is viewed again on return.
 */
using Com.Cyvotix.Framework;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    public class AnalyticsManager : MonoSingleton<AnalyticsManager>
    {
        public void OnPageView()
        {
            FlurryAgent.Instance.onPageView();
        }

        public void OnEndSession()
        {
            FlurryAgent.Instance.onEndSession();
        }
    }
}
