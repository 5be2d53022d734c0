/*
 * Callbacks for banner ad load, load failure, display and click.
 */
namespace AppodealAds.Unity.Common {
    public interface IBannerAdListener {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
