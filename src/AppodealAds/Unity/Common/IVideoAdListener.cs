/*
 * Callbacks for video ad load, failure, display, finish, close and click.
 */
namespace AppodealAds.Unity.Common {
    public interface IVideoAdListener {
        void onVideoLoaded();
        void onVideoFailedToLoad();
        void onVideoShown();
        void onVideoFinished();
        void onVideoClosed();
        void onVideoClicked();
    }
}
