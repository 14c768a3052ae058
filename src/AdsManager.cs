/*
 * Singleton that outlives scene loads and decides what happens after a game: it may raise a rating
 * prompt or show an interstitial ad. ShowAd uses the AskForRating component found in Start to
 * count three-star wins. When that count is exactly 5 it shows the rating dialog; otherwise it
 * shows an AppLovin interstitial, or else the AdMob interstitial that RequestInterstitial must
 * already have created and loaded. AppLovin callbacks pause and resume music around an ad and
 * preload the next one.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;

public class AdsManager : MonoBehaviour {

	InterstitialAd interstitial;
	/// <summary>
	/// Set by the first Awake to run; any later copy removes itself, so this field keeps pointing
	/// at the first manager.
	/// </summary>
	public static AdsManager instance = null;
	AskForRating askForRating ;

	public static AdsManager Instance {
		get {
			return instance;
		}
	}

	void Awake() {
		// A duplicate returns before DontDestroyOnLoad, so only the first manager is carried into
		// later scenes.
		if (instance != null && instance != this) {
			Destroy (this);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this);
		// The listener is given this game object's name, so AppLovin's messages reach this object
		// and are handled by onAppLovinEventReceived.
		AppLovin.SetUnityAdListener (gameObject.name);
		if (GamePlay.androidversion == AndroidVersion.GooglePlayVersion) {
			MobileAds.Initialize ("ca-app-pub-0000000000000000~0000000000");
		}
	}

	void Start () {
		// A scene object named "AskForRating" with that component must exist when Start runs,
		// because ShowAd calls it without checks.
		askForRating  = GameObject.Find("AskForRating").GetComponent<AskForRating>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowAd(){
		//counter for ratings
		if(GameGUI.starsWon == 3){
			askForRating.updateCounter ();
		} 
		int numberOfGamesPlayed = askForRating.getTimesPlayed ();
		// The test is equality, so the prompt replaces the ad only on the game that brings the
		// count to 5. For example, a count of 4 plus a three-star win gives 5 and shows the dialog
		// instead of an ad.
		if (numberOfGamesPlayed == 5) {
			askForRating.showAlertDialog ();
		} else {
			Debug.Log ("Unity ShowAd Google");
			// AppLovin is tried first and AdMob is the fallback. If neither has an ad ready,
			// nothing is shown.
			if (AppLovin.HasPreloadedInterstitial ()) {
				Debug.Log ("AppLovin Ad");
				AppLovin.ShowInterstitial ();
			} else {
				// interstitial is only assigned by RequestInterstitial, so that method has to run
				// before ShowAd reaches this branch.
				if (interstitial.IsLoaded ()) {
					Debug.Log ("Unity si hay AdMob Interstitial");
					interstitial.Show ();
					Debug.Log ("Unity se cargo AdMob Interstitial");
				}
			}

		}
	}

	public void RequestInterstitial(){
		string  adUnitId = string.Empty;
		if (!GamePlay.isTesting) {
			//ID Equipo
			adUnitId = "ca-app-pub-0000000000000000/0000000000";
		} else {
			//ID Google
			adUnitId = "ca-app-pub-3940256099942544/1033173712";
		}
		// Each call makes a new InterstitialAd and attaches the five logging handlers below.
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		interstitial.OnAdOpening += HandleOnAdOpened;
		interstitial.OnAdClosed += HandleOnAdClosed;
		interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;

		AdRequest request;
		// In test mode the consent branches only log. The request registers the simulator and
		// GamePlay.deviceID as test devices and adds no "npa" extra.
		if (GamePlay.isTesting) {
			if (GDPRController.userInEU) {
				if (GDPRController.consentUserStatus == 1) {
					Debug.Log ("Consent NON_PERSONALIZED ad");
				} else {
					Debug.Log ("Consent PERSONALIZED ad");
				}
			} else {
				Debug.Log ("Load Normal ad From");
			}
			request = new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)       // Simulator.
				.AddTestDevice(GamePlay.deviceID)  // My test device.
				.Build();
		} else {
			if (GDPRController.userInEU) {
				// A consent status of 1 adds the "npa" = "1" extra, which asks AdMob for
				// non-personalized ads. Any other status gets a plain request.
				if (GDPRController.consentUserStatus == 1) {
					request = new AdRequest.Builder()
						.AddExtra("npa", "1")
						.Build();
					Debug.Log ("Consent NON_PERSONALIZED ad");
				} else {
					request = new AdRequest.Builder()
						.Build();
					Debug.Log ("Consent PERSONALIZED ad");
				}
			} else {
				request = new AdRequest.Builder()
					.Build();
				Debug.Log ("Load Normal ad From");

			}
		}

		// Loading runs asynchronously; its outcome arrives through the handlers below, and those
		// only print messages.
		interstitial.LoadAd(request);
	}
	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		print ("HandleAdLoaded event received");
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleOnAdOpened(object sender, EventArgs args)
	{
		print ("HandleAdOpened event received");
	}

	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");
	}

	public void HandleOnAdLeftApplication(object sender, EventArgs args)
	{
		print ("HandleAdLeftApplication event received");
	}



//EVENTS FROM APPLOVIN SDK
	private void onAppLovinEventReceived(string ev) {
		// Events are matched by substring. A displayed interstitial pauses music unless it is
		// muted; a hidden one preloads the next ad, so HasPreloadedInterstitial can succeed on the
		// next ShowAd, and then resumes music.
		if (ev.Contains ("DISPLAYEDINTER")) {
			if (!MusicEffect.isMute) {
				MusicEffect.Pause ();  
			}
		} else if (ev.Contains("HIDDENINTER")) {
			// The ad was closed.  Pre-load the next ad
			AppLovin.PreloadInterstitial ();

			if (!MusicEffect.isMute) {
				MusicEffect.Play ();
			}
		}
	}

}
