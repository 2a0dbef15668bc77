/*
 * Loads an interstitial ad through an Android Java plugin in Awake, then Update polls each frame
 * and shows it once it has loaded.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AdmobInterstitial : MonoBehaviour {
	[NonSerialized]
	private static AdmobInterstitial s_Controller;
	[NonSerialized]
	private static AndroidJavaObject jo;
	[NonSerialized]
	private static int iTime;
	public bool isWaitingToShow = true;

	[NonSerialized]
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	void Awake () {
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call("playintads",new object[]{ InterUnit_Id });
	}

	void Update () {
		// Relies on Awake having created jo first.
		if( jo.Call<bool>("isInterstitialLoaded") && isWaitingToShow) {
			// Cleared before displaying so later frames skip the call until something sets it true
			// again.
			isWaitingToShow = false;
			jo.Call("displayInterstitial");
		}
	}
}
