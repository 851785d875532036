/*
 * Plays the game's sound effects through AudioSources found by scene object name, refreshing the
 * global volume from the phone's audio status before each sound and every 100 frames. Fight and
 * fight-end clips come from shuffled lists, and the chosen one is kept as the playing source so a
 * later fight or end sound can stop it. Each play is skipped when sound effects are disabled in
 * settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioControl : MonoBehaviour
{

	public static AudioSource fight1, fight2, fight3, fight4, fight5;
	public static AudioSource end1, end2;
	public static AudioSource Suckup, LevelUp, LootFound, Delete;


	static AudioSource playing;
	static List<AudioSource> fightAudios, endAudios;


	int audioCheckcounter = 0;
	void Awake ()
	{
		fight1 = GameObject.Find("EW_fightloop1").audio;
		fight2 = GameObject.Find("EW_fightloop2").audio;
		fight3 = GameObject.Find("EW_fightloop3").audio;
		fight4 = GameObject.Find("EW_fightloop4").audio;
		fight5 = GameObject.Find("EW_fightloop5").audio;

		end1 = GameObject.Find("EW_fightend1").audio;
		end2 = GameObject.Find("EW_fightend2").audio;

		Suckup = GameObject.Find("EW_suckup").audio;
		LevelUp = GameObject.Find("EW_levelup").audio;
		LootFound = GameObject.Find("EW_lootfound").audio;
		Delete = GameObject.Find("EW_delete").audio;

		// Awake must run before any static play method, since these lists and sources are only
		// filled here.
		fightAudios = new List<AudioSource>{ fight1, fight2, fight3, fight4, fight5 };
		endAudios = new List<AudioSource>{ end1, end2 };
	}




	public static void PlayFightingAudio ()
	{
		StopAudio ();
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsSfxEnabled ()) {
			Tools.Shuffle (fightAudios);
			// Shuffling and then taking the first element picks a random loop.
			playing = fightAudios [0];
			playing.Play ();
		}
	}

	public static void StopAudio ()
	{
		// Only a fight loop is stopped; end clips and one-shot sounds keep playing.
		if (fightAudios.Contains (playing)) {
			playing.Stop ();
		}
	}

	public static void PlayFightingEndAudio ()
	{
		StopAudio ();
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsSfxEnabled ()) {
			Tools.Shuffle (endAudios);
			playing = endAudios [0];
			playing.Play ();
		}
	}

	public static void PlaySuckUpAudio ()
	{
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsSfxEnabled ()) {
			Suckup.PlayDelayed (0.5f);
		}
	}

	public static void PlayLevelUpAudio ()
	{
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsSfxEnabled ()) {
			LevelUp.PlayDelayed (0.5f);
		}
	}

	public static void PlayLootFoundAudio ()
	{
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsSfxEnabled ()) {
			LootFound.PlayDelayed (0.5f);
		}
	}

	public static void PlayDeleteAudio ()
	{
		AndroidVolumeController.UpdateVolumeFromPhoneSetting ();
		if (SettingsRepository.IsSfxEnabled ()) {
			Delete.Play ();
		}
	}



	void Update ()
	{
		// The counter starts at 0 and increments after the check, so the first refresh comes on
		// the 101st frame and then every 100 frames.
		if (audioCheckcounter == 100) {
			audioCheckcounter = 0;	
			AndroidVolumeController.UpdateVolumeFromPhoneSetting ();

		}
		audioCheckcounter++;
	}
}
