/*
 * Starts ads with gameId and shows a banner; other code requests videos by setting the static
 * watch or showInterstitial flags, which Update clears and acts on once each, and a finished
 * rewarded video sets watched.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsCaller : MonoBehaviour {

	public string gameId;
	public static bool showInterstitial, watch, watched, availibleVideo;

	// Use this for initialization
	void Start () {
		Advertisement.Initialize(gameId);
		Advertisement.Banner.Show("banner");
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame for readers of the static.
		availibleVideo = Advertisement.IsReady("rewardedVideo");
		if (watch) {
			watch = false;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
		if (showInterstitial) {
			showInterstitial = false;
			Advertisement.Show("video");
		}
	}

	void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished)
			watched = true;
	}

	public void destroybanner () {
		Advertisement.Banner.Hide(true);
	}
}
