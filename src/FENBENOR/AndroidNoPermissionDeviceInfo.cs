/*
 * Reads the Android secure setting android_id through Unity's Java bridge.
 */
using UnityEngine;

namespace FENBENOR
{
	public class AndroidNoPermissionDeviceInfo : IDeviceInfo
	{
		public string DeviceId()
		{
			// Gets the current Unity activity, takes its content resolver, and calls
			// Settings.Secure.getString with the "android_id" key. This relies on Android Java
			// classes, so it only works on Android.
			AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityObject = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject contentResolver = activityObject.Call<AndroidJavaObject>("getContentResolver");

			//Access to the Secure Android class
			AndroidJavaClass secureClass = new AndroidJavaClass("android.provider.Settings$Secure");
			string deviceID = secureClass.CallStatic<string>("getString", contentResolver, "android_id");

			return deviceID;
		}
	}
}
