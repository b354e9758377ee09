/*
 * Shows buttons that fetch the app link and, on mobile, the deferred app link, both reporting
 * through HandleResult.
 */
namespace Facebook.Unity.Example
{
    class AppLinks : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            // The && short-circuits, so off mobile the second button is never drawn.
            if (Constants.IsMobile && this.Button("Fetch Deferred App Link"))
            {
                FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
            }
        }
    }
}
