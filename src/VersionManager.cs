using UnityEngine;

public class VersionManager : MonoBehaviour {
	public static string  GetAndroidVersion()
	{
		// Works only on an Android device; the activity must provide getVersionName.
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity");
		
		string  version = currentActivity.Call<string> ("getVersionName");
		Debug.Log ("versionFromAndroid: " + version);
		return version;
	}

}
