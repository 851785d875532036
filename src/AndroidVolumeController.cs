using UnityEngine;

public class AndroidVolumeController
{
	static AndroidJavaObject soundManager;

	/// <summary>
	/// Builds a new Java SoundManager on each call, which happens for every sound played and every
	/// 100 frames, and releases its Java handles once the status is read.
	/// </summary>
	public static void UpdateVolumeFromPhoneSetting ()
	{
		AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		soundManager =
			new AndroidJavaObject ("com.jalvarix.sound.SoundManager", activity);
		// Only status 2 leaves the game audible; every other value mutes the whole listener.
		int audioStatus = soundManager.Call<int> ("getAudioStatus");
		soundManager.Dispose ();
		activity.Dispose ();
		playerClass.Dispose ();

		if (audioStatus == 2) {
			//unmute	
			AudioListener.volume = 1;
		} else {
			//mute
			AudioListener.volume = 0;
		}
	}
}
