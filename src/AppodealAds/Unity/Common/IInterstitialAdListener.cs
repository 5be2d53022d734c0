/*
 * Callbacks for interstitial ad load, load failure, display, close and click.
 */
namespace AppodealAds.Unity.Common {
    public interface IInterstitialAdListener {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }
}
