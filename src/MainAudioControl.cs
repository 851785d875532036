/*
 * Keeps a single background-music player alive across scenes. Any later copy destroys itself in
 * Awake, and the first one starts the loop if the settings allow it. It re-reads the phone's
 * volume every 100 frames. StopBgm pauses the music and StartBgm resumes it through the static
 * instance.
 */
using UnityEngine;

public class MainAudioControl : MonoBehaviour {

	public AudioSource loop;
	private static MainAudioControl instance;

	private int audioCheckcounter;

	private void Awake(){
		if (instance != null && instance != this)
		{
			// already created
			// destroy this one
			Destroy (this.gameObject);
			// Returns before DontDestroyOnLoad, so only the first copy survives scene loads.
			return;
		} else {
			// first time creating
			instance = this;
		}
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsBgmEnabled ()) {
			loop.Play ();
		}

		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (audioCheckcounter == 100){			
			audioCheckcounter = 0;
			AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		}
		audioCheckcounter += 1;
	}

	public static void StopBgm()
	{
		if (instance.loop.isPlaying) {
			instance.loop.Pause ();
		}
	}

	public static void StartBgm()
	{
		if (!instance.loop.isPlaying) {
			instance.loop.Play ();
		}
	}
}
