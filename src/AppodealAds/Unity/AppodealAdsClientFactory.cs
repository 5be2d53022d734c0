/*
 * Creates the Appodeal ads client; every call returns a new Android implementation.
 */
using UnityEngine;
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Android;   

namespace AppodealAds.Unity{
	class AppodealAdsClientFactory{
		internal static IAppodealAdsClient GetAppodealAdsClient ()
		{
			return new AndroidAppodealClient ();
		}

	}
	
}
