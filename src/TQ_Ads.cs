using UnityEngine;

using System;

public class TQ_Ads : MonoBehaviour {
	public static TQ_Ads instance{get; private set;}
	// Use this for initialization

	void Awake () {
		instance = this;
	}
	private DateTime lastAdShown;
	void Start () {


		AdTapsy.StartSessionAndroid ("YOUR_ADTAPSY_APP_ID");
	
		// Each shown or failed ad moves the next attempt to four minutes later.
		AdTapsy.OnAdShown+=()=>{lastAdShown = DateTime.Now;CancelInvoke("showFullScreenAd");Invoke("showFullScreenAd" , 4 * 60); Debug.Log("***AdTapsySDK.OnAdShown***");};
	
		AdTapsy.OnAdSkipped+= () =>{ Debug.Log("***AdTapsySDK.OnAdSkipp***");};
		
		AdTapsy.OnAdFailedToShow += () =>{ CancelInvoke("showFullScreenAd");Invoke("showFullScreenAd" , 4 * 60);Debug.Log("***AdTapsySDK.OnAdFailedToShow***");};
		AdTapsy.OnAdClicked+= () =>{Debug.Log("***AdTapsySDK.OnAdClicked***");};



		Invoke ("showFullScreenAd" , 4 * 60);
	}


	public void checkIfAdIsRecentlyShown() {
		// Only shows an ad when more than one minute has passed since the last one was shown.
		if ((DateTime.Now - lastAdShown).TotalMinutes > 1 ) showFullScreenAd ();
	}
	public void showFullScreenAd () {
	
		// When no interstitial is ready, the next try comes four minutes later.
		if (AdTapsy.isAdReadyToShow())
		{
			AdTapsy.ShowInterstitial();
		}
		else
		{
			CancelInvoke("showFullScreenAd");
			Invoke("showFullScreenAd" , 4 * 60);
		}
	}
}
