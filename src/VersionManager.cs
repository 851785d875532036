/*
 * Calls getVersionName on Unity's current player activity through the Java bridge, then logs and
 * returns the result; AndroidJavaClass works only on Android.
 */
using UnityEngine;

public class VersionManager : MonoBehaviour {
	public static string  GetAndroidVersion()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		
		string  version = currentActivity.Call<string> ("getVersionName");
		Debug.Log ("versionFromAndroid: " + version);
		return version;
	}

}
