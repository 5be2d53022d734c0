/*
 * Forwards banner ad events from Android to a Unity listener. The proxy is registered under the
 * Java interface name com.appodeal.ads.BannerCallbacks, and the Java side calls these private
 * methods by name. Each method passes the event on to the matching listener method.
 */
using UnityEngine;

namespace AppodealAds.Unity.Android
{
    using AppodealAds.Unity.Common;

    public class AppodealBannerCallbacks : AndroidJavaProxy
    {
        private IBannerAdListener listener;

        /// <summary>
        /// Every callback uses the listener without a null check, so a non-null listener must be
        /// passed in.
        /// </summary>
        internal AppodealBannerCallbacks(IBannerAdListener listener)
            : base("com.appodeal.ads.BannerCallbacks")
        {
            this.listener = listener;
        }

        //used by unity android/ios to notify unity scripts
        private void onBannerLoaded()
        {
            this.listener.onBannerLoaded();
        }

        private void onBannerFailedToLoad()
        {
            this.listener.onBannerFailedToLoad();
        }

        private void onBannerShown()
        {
            this.listener.onBannerShown();
        }

        private void onBannerClicked()
        {
            this.listener.onBannerClicked();
        }
    }
}
