/*
 * Loads and shows interstitial and video ads from several ad networks, setting each network up
 * lazily behind a static flag so it is initialised once. Awake opens the quest database and starts
 * the AdMob interstitial loading. showAd is the public entry, and it only reaches AdMob. All state
 * is static, so every AdManager instance shares the same database handle, flags and interstitial.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
	/// <summary>
	/// Once initial usage is exceeded, a roll of 0.85 or more shows an ad, so roughly 15% of showAd
	/// calls do.
	/// </summary>
	private static readonly float adThreshold = 0.85f;
	private static QuestDatabase _database;
	private static bool isUnityAdsInited = false, isAdcolonyInited = false, isVungleInited = false, isAdmobInited = false;
	private static GoogleMobileAds.Api.InterstitialAd admobInterstitial;

	void Awake() {
		_database = new QuestDatabase(Application.persistentDataPath + "/db.dat");
		InitAdmob ();
	}

	static void InitVungleAds(){
		if (!isVungleInited) {
			VungleAndroid.init("YOUR_VUNGLE_APP_ID");
			isVungleInited = true;
		}
	}

	static void InitAdColonyAds(){
		if (!isAdcolonyInited) {
			AdColony.OnVideoFinished = OnVideoFinished;
			AdColony.Configure ("version:1.0,store:google","YOUR_ADCOLONY_APP_ID",new string[] {"YOUR_ADCOLONY_ZONE_ID"});
			isAdcolonyInited = true;
		}
	}

	static void InitUnityAds(){
		if (!isUnityAdsInited) {
			if (Advertisement.isSupported) {
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			} else {
				Debug.Log("Platform not supported");
			}
			// The flag is set even when the platform is unsupported, so initialisation is not
			// retried.
			isUnityAdsInited = true;
		}
	}

	static void InitAdmob(){
		if (!isAdmobInited) {
			// Initialize an InterstitialAd.
			admobInterstitial = new GoogleMobileAds.Api.InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

			// Create an empty ad request.
			GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();
			GoogleMobileAds.Api.AdRequest request = builder.Build();

			// Load the interstitial with the request.
			admobInterstitial.LoadAd (request);
			isAdmobInited = true;
		}
	}

	/// <summary>
	/// Needs an Awake to have run first, as _database is only assigned there.
	/// </summary>
	public static void showAd() {
		bool exceedInitialUsage = _database.ExceedInitialUsage ();
		if (exceedInitialUsage) {
			if (UnityEngine.Random.Range(0F, 1F) >= adThreshold) {
				ShowAdmob ();
			}
		}
	}

	static void ShowAdmob (){
		if (!isAdmobInited) {
			InitAdmob ();
		}
		if (admobInterstitial.IsLoaded()) {
			admobInterstitial.Show ();
			// After showing, the interstitial is destroyed and the flag cleared, so the next call
			// builds and starts loading a new one.
			admobInterstitial.Destroy ();
			isAdmobInited = false;
		} else {
			Debug.Log ("admob interstitial is not loaded");
		}
	}
		
	static void ChooseAdProvider(){
		// The roll is split into bands: above 0.75 picks AdColony, above 0.65 Vungle, above 0.4
		// Unity Ads, and anything else AdMob; a roll of 0.7 picks Vungle.
		float rand = UnityEngine.Random.Range(0F, 1F);
		if (rand > 0.75F) {
			if (!isAdcolonyInited) {
				InitAdColonyAds ();
			}
			PlayAVideo ("YOUR_ADCOLONY_ZONE_ID");
		} else if (rand > 0.65F) {
			if (!isVungleInited) {
				InitVungleAds ();
			}
			VungleAndroid.playAd(false, string.Empty);
		} else if (rand > 0.4F) {
			if (!isUnityAdsInited) {
				InitUnityAds ();
			}
			if (Advertisement.IsReady ()) {
				ShowOptions options = new ShowOptions();
				options.resultCallback = result => {
					Debug.Log (result.ToString());
				};
				Advertisement.Show(null, options);
			}
		} else {
			if (!isAdmobInited) {
				InitAdmob ();
			}
			if (admobInterstitial.IsLoaded()) {
				admobInterstitial.Show ();
			}
		}
			
	}

	static void PlayAVideo(string zoneID){
		if (AdColony.IsVideoAvailable (zoneID)) 
		{
			Debug.Log("Play AdColony Video");

			AdColony.ShowVideoAd (zoneID);
		} 
		else 
		{
			Debug.Log("Video Not Available");
		}
	}

	static void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished");
	}


}
