/*
 * Decides at start whether to offer the daily bonus, using a login time kept in PlayerPrefs: while
 * HasLogin has never been saved, or once more than 24 hours have passed since the stored time, it
 * opens the DailyBonus panel and its reward image one second later. RewardCollected records a
 * claim by adding the reward to the saved cash, advancing the gift index through seven steps and
 * restarting the 24-hour wait.
 */
using UnityEngine;
using System;

public class CheckDailyBonuns : MonoBehaviour
{

    public GameObject DailyBonus;



	DailyBonusUiController refDailyBonusUIController;

	void Start()

	{

		var date = System.DateTime.Now;

		// Only RewardCollected writes HasLogin, so until a first reward is claimed every start
		// takes this branch and rewrites the stored time.
		if (!PlayerPrefs.HasKey ("HasLogin")) {
			print ("user has login first time");

			PlayerPrefs.SetString ("LoginDayTime", date.ToString ());

			print ("use is login first time . give reward");
			Invoke("ShowDailyBonusPopUp",1.0f);
			Invoke("ShowRewardButton",1.0f);
		} else {

			print ("pprevious time is :  "+Convert.ToDateTime( PlayerPrefs.GetString ("LoginDayTime")));
	

			TimeSpan difference = date - Convert.ToDateTime (PlayerPrefs.GetString ("LoginDayTime"));


			print("time difference is : " +difference.Hours+" dfsd"+difference.TotalHours +"days : "+difference.TotalDays);


			if(difference.TotalHours > 24 || difference.TotalDays > 1)
			{
				print("it is login after 24 hours");

				Invoke("ShowDailyBonusPopUp",1.0f);
				Invoke("ShowRewardButton",1.0f);
			}

		}



	}



	void Awake()

	{

		// Cached in Awake so ShowRewardButton, invoked later from Start, can reach the controller;
		// it stays null if the panel has none.
		refDailyBonusUIController =  DailyBonus.GetComponent<DailyBonusUiController> ();



	}



	// Update is called once per frame

	void Update()

	{

	}



	public void ShowDailyBonusPopUp()

	{
		DailyBonus.SetActive (true);
	}



	public void ShowRewardButton()

	{

		if (refDailyBonusUIController != null) {

			refDailyBonusUIController.ActiveRewardImage ();

		}

	}



	public int CurrentGiftStatus()

	{
		int value=PlayerPrefs.GetInt("CurrentGiftCollected",0);

		print ("current gift status is : "+value);

		return value;

	}


	public void RewardCollected(int reward)

	{
		PlayerPrefs.SetInt("HasLogin",0);



		int giftIndex=PlayerPrefs.GetInt("CurrentGiftCollected",0);



		PlayerPrefs.SetInt("CurrentGiftCollected",giftIndex+1);



		int totalcoins=PlayerPrefs.GetInt("Cash",0);

		print("cash before addition is : "+totalcoins);

		totalcoins+=reward;

		PlayerPrefs.SetInt("Cash",totalcoins);

		totalcoins=PlayerPrefs.GetInt("Cash",0);

		print("current after addition is : "+totalcoins);

		// giftIndex holds the value from before the increment, so index 6 is first written as 7
		// and then wrapped to 0: stored values run 0 to 6.
		if(giftIndex>=6)

		{

			PlayerPrefs.SetInt("CurrentGiftCollected",0);

		}



		ResetTime ();

	}

	public void ResetTime()
	{
		var date = System.DateTime.Now;
		PlayerPrefs.SetString ("LoginDayTime", date.ToString ());

	}



}
