/*
 * Opens this app's store page on Android. It first scans the installed packages for one of the
 * Google Play package names. If one is found, it starts an intent that targets that package's
 * URL-handler activity and carries a market URL built from the bundle identifier. If no such
 * package is found, or any Java call throws, it opens the same URL through Application.OpenURL.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RateApp {
	static HashSet<string> googlePlayPackageNames = new HashSet<string> {
		"com.google.market",
		"com.android.vending"
	};

	public static void Show () {
		ShowAndroid();
	}

	static void ShowAndroid () {
		if (!ShowAndroidViaGooglePlay()) {
			ShowAndroidViaOpenUrl();
		}
	}

	static bool ShowAndroidViaGooglePlay () {
		try {
			string url = GetMarketUrl();
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaClass packageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager");
			AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
			// Lists installed packages through the JNI bridge and keeps the first name that is in
			// the set above; if the name is still empty after the loop, nothing matched.
			AndroidJavaObject packageInfoList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", packageManagerClass.GetStatic<int>("GET_UNINSTALLED_PACKAGES"));
			int size = packageInfoList.Call<int>("size");
			string googlePlayPackageName = string.Empty;
			for (int i = 0; i < size; i++) {
				AndroidJavaObject packageInfo = packageInfoList.Call<AndroidJavaObject>("get", i);
				string packageName = packageInfo.Get<string>("packageName");
				if (googlePlayPackageNames.Contains(packageName)) {
					googlePlayPackageName = packageName;
					break;
				}
			}
			if (string.IsNullOrEmpty(googlePlayPackageName)) {
				return false;
			}
			AndroidJavaObject intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", googlePlayPackageName);
			AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", url);
			intent.Call<AndroidJavaObject>("setData", uri);
			// The launch intent is pointed explicitly at the store's URL-handler activity, with
			// the market URI as its data.
			AndroidJavaObject componentName = new AndroidJavaObject("android.content.ComponentName", googlePlayPackageName, "com.google.android.finsky.activities.LaunchUrlHandlerActivity");
			intent.Call<AndroidJavaObject>("setComponent", componentName);
			activity.Call("startActivity", intent);
			return true;
		}
		catch (System.Exception) {
		}
		return false;
	}

	static void ShowAndroidViaOpenUrl () {
		Application.OpenURL(GetMarketUrl());
	}

	static string GetMarketUrl () {
		return string.Format("market://details?id={0}", Application.bundleIdentifier);
	}
}
