/*
 * Runs a coins offer panel with three buttons: a free 50-coin pack that unlocks again two hours
 * after each claim, a rewarded Unity Ads video worth 100 coins, and a Tapjoy video shown through
 * IntegrationManager. The claim time is stored in PlayerPrefs as a binary DateTime under NowDate.
 * Each frame, checkDay measures the time since that claim and checkTimeStatus updates the
 * countdown text and the canCall flag. A button press records btn_Index, which showRewardPOP later
 * reads to choose the coin amount and message.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class CoinsOffersPanel : MonoBehaviour {

	public DateTime CurrentTime;
	public DateTime PreviousTime;
	private DateTime OldDate;
	private DateTime currentDate;
	private TimeSpan Difference; 

	public Text ref_timeRemaining;
	public Image videoBtn;

	public GameObject ref_congratesPanel;

	public GameObject ref_basicPackbtn;

	public GameObject ref_coinsParticles;

	public GameObject ref_MiniPanel;


	public AudioClip CoinSound;

	/// <summary>
	/// Index of the last button pressed; showRewardPOP and disableCongratsPanel both read it to
	/// decide what to award and whether to start the wait.
	/// </summary>
	int btn_Index;

	/// <summary>
	/// True when the free pack may be claimed; once NowDate exists, Update recomputes it every
	/// frame from the elapsed time.
	/// </summary>
	private bool canCall=true;
	private bool canAllow=true;

	void OnEnable(){

		if (isAdAvailable ()) {
			videoBtn.color = Color.white;
		} else {
			videoBtn.color	 = Color.grey;
		}

	}

	void Awake(){
		// Registers this panel on the GameController instance before Start runs.
		GameController.Instance.ref_coinsOfferPanel = this;
	}

	// Use this for initialization
	void Start () {
		checkDay ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!PlayerPrefs.HasKey ("NowDate")) {

		} else {
			checkTimeStatus ();
		}
	}

	public void BtnClicked(int btn_ID){
		StartCoroutine (btnPressed(btn_ID));

	}

	IEnumerator btnPressed(int id){

		btn_Index = id;


		if(GameController.Instance.soundController!= null)
		{
			GameController.Instance.soundController.PlayButtonClick();	
		}
		// The switch runs 0.1 s after the click, measured in scaled time.
		yield return new WaitForSeconds (0.1f);

		switch(id){

		case 0:
			
			// While the pack is still waiting out its cooldown, the mini panel is shown instead;
			// checkTimeStatus fills that panel with the countdown.
			if (canCall) {
				showRewardPOP ();
			} else {
				ref_MiniPanel.SetActive (true);
			}

			if (canCall) {
				canCall = false;
			}

			break;

		case 1: 
			WatchVideoo ();

			break;

		case 2:
			showTapJOY ();
			break;
		}
	}

	public void disableMe(){

		if(GameController.Instance.soundController!= null)
		{
			GameController.Instance.soundController.PlayButtonClick();	
		}
		this.gameObject.SetActive (false);
	}

	public void showRewardPOP(){
		AudioSource.PlayClipAtPoint(CoinSound,Camera.main.transform.position);	
		if (btn_Index == 0) {
			ref_congratesPanel.GetComponent<CongratsPanel> ().ref_message.text = "You have been awarded with " +50 + " coins.";
			if (GameController.Instance.storeManager != null) {
				GameController.Instance.storeManager.addCoins (50);
			}
		} else if (btn_Index == 1) {
			ref_congratesPanel.GetComponent<CongratsPanel> ().ref_message.text = "You have been awarded with " + 100 + " coins.";
			if (GameController.Instance.storeManager != null) {
				GameController.Instance.storeManager.addCoins (100);
			}
		} else if(btn_Index == 2) {
		}
		ref_coinsParticles.SetActive (true);
		ref_congratesPanel.SetActive (true);


	}

	public void disableCongratsPanel(){



		if(GameController.Instance.soundController!= null)
		{
			GameController.Instance.soundController.PlayButtonClick();	
		}
		// Only closing the free-pack reward starts the two-hour wait; closing a video reward
		// leaves the stored time alone.
		if (btn_Index == 0) {
			ref_coinsParticles.SetActive (false);
			ref_congratesPanel.SetActive (false);
			startTimer ();
		} else {
			ref_coinsParticles.SetActive (false);
			ref_congratesPanel.SetActive (false);
		}

		ref_MiniPanel.SetActive (false);

	}

	void startTimer(){
		canCall = true;
		updateTime ();
	}

	void showPOPUP(){

		interactFalse ();
	}

	public void updateTime(){
		// Saved with ToBinary as a string so checkDay can rebuild the exact DateTime with
		// FromBinary.
		PlayerPrefs.SetString ("NowDate", System.DateTime.Now.ToBinary().ToString());
	}


	public void checkTimeStatus(){
		checkDay();

		// The pack unlocks once two hours have passed since the claim, however many days.
		if (Difference.TotalHours >= 2 ) {

			ref_timeRemaining.text = "50 Coins";
			interactTrue ();

		} else {
			// Counts down the two hours: 12m30s elapsed shows 107m:29s.
			ref_timeRemaining.text = "Collect in \n"+ (119 - (int)Difference.TotalMinutes) +"m:"+(59-Difference.Seconds) +"s";
			if (ref_MiniPanel.GetComponent<MiniPanel>() != null) {
				ref_MiniPanel.GetComponent<MiniPanel>().ref_message.text= "Come back in "+ (119 - (int)Difference.TotalMinutes) +"m:"+(59-Difference.Seconds) +"s\nOR Watch Video to earn coins" ;
			}

			interactFalse ();
		}

	}

	void interactTrue(){
		canCall = true;
		ref_basicPackbtn.GetComponent<Button>().interactable	= true;
	}

	void interactFalse(){

		canCall = false;
	}

	public void checkDay(){
		if (!PlayerPrefs.HasKey ("NowDate")) {

		} else {
			currentDate = System.DateTime.Now;

			DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("NowDate")));
			// When no NowDate is stored, Difference keeps its last value.
			Difference = currentDate.Subtract(oldDate);
		}
	}

	public void showTapJOY(){
		IntegrationManager.Instance.ShowVideoAds("Tapjoy");
	}

	private bool isAdAvailable(){
		if (Advertisement.IsReady ("rewardedVideoZone")) {
			return true;
		} else {
			return false;
		}
	}


	public void WatchVideoo(){
		if (!isAdAvailable ()) {
			return;
		}
		watchVideo();
	}

	/// <summary>
	/// Sets timeScale back to 1 before awarding, then pays out for the current btn_Index, which is
	/// 1 after the video button.
	/// </summary>
	public void videoClickandComplete(){
		Time.timeScale = 1f;
		showRewardPOP ();
	}

	public void videoCompleteCB(){
		videoClickandComplete();
	}



	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideoZone"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideoZone", options);
		}
	}

	/// <summary>
	/// Only a finished ad pays out; skipped and failed results just log.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			videoCompleteCB();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
	private void watchVideo(){
		ShowRewardedAd ();

	}
}
