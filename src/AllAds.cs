using UnityEngine;
using UnityEngine.Advertisements;

public class AllAds : MonoBehaviour {

	public static AllAds instance;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// A finished rewarded video offers the continue; skipped or failed gives nothing.
	/// </summary>
	public void showUnityAdRewarded(){
		if (Advertisement.IsReady ("rewardedVideoZone")) {
			Advertisement.Show ("rewardedVideoZone", new ShowOptions { resultCallback = HandleShowResult });
		}
	}

	void HandleShowResult(ShowResult result){
		if (result == ShowResult.Finished) {
			Game_Controller.Instance.Active_Continue_btn ();
		}
	}
}
