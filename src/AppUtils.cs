/*
 * Opens external targets through Application.OpenURL, building store links by appending the given
 * ID to a fixed prefix, and checks on Android whether a package is installed by calling the Java
 * package manager through Unity's Java bridge.
 */
using System;
using UnityEngine;

	public static class AppUtils {
		private static string StoreURLGoogle = "market://details?id=";
		private static string StoreURLApple = "itms-apps://itunes.apple.com/app/";
		private static string youtubeScheme = "https://youtube/";

		public static void OpenYoutube(string video)
		{
			//this will open always in the browser
			Application.OpenURL(video);
		}

		public static void OpenAppScheme(string urlScheme)
		{
			Application.OpenURL(urlScheme+"://");
		}

		public static void OpenStoreAndroid(string packageId)
		{
			Application.OpenURL(StoreURLGoogle + packageId);
		}

		public static void OpenStoreIOS(string iOSUrlID)
		{
			Application.OpenURL(StoreURLApple + iOSUrlID);
		}

		public static bool IsAppInstalledAndroid(string packageId)
		{
			bool appInstalled = false;

			// On any platform other than Android this returns false without touching Java.
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
				AndroidJavaObject launchIntentForPackage = null;

				// A package counts as installed only if getLaunchIntentForPackage returns a
				// non-null intent; a Java exception is logged and counts as not installed.
				try
				{
					launchIntentForPackage = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageId);
				}
				catch (System.Exception)
				{
					Debug.Log("Failed, cant find app in device!");
				}

				// The Java wrappers are disposed once the lookup is done to release their
				// references.
				jc.Dispose();
				currentActivity.Dispose();
				if (packageManager != null) packageManager.Dispose();

				if (launchIntentForPackage != null)
				{
					launchIntentForPackage.Dispose();
					appInstalled = true;
				}

			}
			return appInstalled;
		}

		public static bool IsAppInstalledIOS(string iOSUrlScheme)
		{
			bool appInstalled = false;
			return appInstalled;
		}
	}
