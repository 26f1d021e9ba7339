/*
 * Starts a FuseAPI session with the key set in the Inspector and, in Awake, subscribes to the
 * session-start, ad-availability and ad-closing events, unsubscribing in OnDestroy. ShowAds asks
 * FuseAPI whether an ad is available, and the answer arrives in AdAvailabilityResponse, which
 * shows the ad only when the flag equals 1 and otherwise only logs.
 */
using UnityEngine;

public class FuseBoxxInit : MonoBehaviour {

	public string FuseBoxKey;
	string logOutput;
	bool isFuseBoxxInits;
	// Use this for initialization
	void Awake () {
		NotificationCentre.AddObserver(this,"StartFuseBox");
		StartFuseBox ();
		RegisterActions ();
	}
	void OnDestroy(){
		UnRegisterActions ();
	}
	void StartFuseBox () {
		Debug.Log ("FuseBox Called");
		// The flag is per instance, so repeated StartFuseBox notifications start only one session
		// for this component.
		if (!isFuseBoxxInits) {
			FuseAPI.StartSession (FuseBoxKey);
			isFuseBoxxInits = true;
		}
	}

	void RegisterActions () {
		FuseAPI.SessionStartReceived += SessionStart;
		FuseAPI.AdAvailabilityResponse += AdAvailabilityResponse;
		FuseAPI.AdWillClose += AdClosed;
	}
	
	
	void UnRegisterActions () {
		FuseAPI.SessionStartReceived -= SessionStart;
		FuseAPI.AdAvailabilityResponse -= AdAvailabilityResponse;
		FuseAPI.AdWillClose -= AdClosed;
	}
	
	public static void ShowAds() {
		Debug.Log ("_____ShowAds of FuseBoxx Called____");
		FuseAPI.CheckAdAvailable ();
	}
	
	
	void SessionStart () {
		Debug.Log ("FuseBoxAnalytics::SessionStart ==> Session started");
	}
	
	void AdAvailabilityResponse (int isAdAvailable, int hasError) {
		Debug.Log("isAdAvailable: " + isAdAvailable);
		if (isAdAvailable == 1) {
			Debug.Log ("FuseBoxAnalytics::AdAvailabilityResponse ==> Response: isAdAvailable = " + isAdAvailable + ", hasError = " + hasError);
			FuseAPI.ShowAd ();
		} else {
			Debug.Log ("FuseBoxAnalytics::AdAvailabilityResponse ==> Response with some error: isAdAvailable = " + isAdAvailable + ", hasError = " + hasError);
		}
	}
	
	void AdClosed () {
		Debug.Log ("FuseBoxAnalytics::AdClosed ==> AdWillClose");
	}
}
