// Stand-in for Unity's Android bridge and for the Android device behind it: the calls that ShowToastScript
// and AppUtils make, answered by a plain device with a list of installed packages (empty unless the host fills it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> installedPackages = new List<string>();
		readonly string className;
		readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		public void Call(string methodName, params object[] args) => Run(methodName, args);
		public T Call<T>(string methodName, params object[] args) => (T)Run(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => (T)Run(methodName, args);
		public T GetStatic<T>(string fieldName) => (T)Run(fieldName, null);
		public void Dispose() { }

		object Run(string member, object[] a)
		{
			switch (member) {
				case "currentActivity": return new AndroidJavaObject("android.app.Activity");
				case "getApplicationContext": return new AndroidJavaObject("android.content.Context");
				case "getPackageManager": return new AndroidJavaObject("android.content.pm.PackageManager");
				case "getLaunchIntentForPackage":
					return installedPackages.Contains((string)a[0]) ? new AndroidJavaObject("android.content.Intent", a[0]) : null;
				// Runs the callback at once on the calling thread, unlike Unity, which queues it
				// for Android's UI thread.
				case "runOnUiThread": ((AndroidJavaRunnable)a[0])(); return null;
				case "LENGTH_SHORT": return 0;
				case "makeText": return new AndroidJavaObject("android.widget.Toast", ((AndroidJavaObject)a[1]).args[0]);
				case "show": Debug.Log("Toast: " + args[0]); return null;
				// A plain Exception here, where Unity throws AndroidJavaException.
				default: throw new Exception("AndroidJavaException: " + className + "." + member + " is not on this device");
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
