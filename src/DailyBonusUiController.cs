using UnityEngine;

/// <summary>
/// The daily bonus popup: seven day rewards in coins and the image of each day.
/// </summary>
public class DailyBonusUiController : MonoBehaviour {

	public CheckDailyBonuns refCheckDailyBonus;
	public int[] DayRewards = new int[7];
	public GameObject[] RewardImages = new GameObject[7];

	public void ActiveRewardImage(){
		int day = refCheckDailyBonus.CurrentGiftStatus ();
		for (int i = 0; i < RewardImages.Length; i++) {
			RewardImages [i].SetActive (i == day);
		}
	}

	/// <summary>
	/// The claim button: pays the day's coins and closes the popup.
	/// </summary>
	public void CollectBtn(){
		refCheckDailyBonus.RewardCollected (DayRewards [refCheckDailyBonus.CurrentGiftStatus ()]);
		gameObject.SetActive (false);
	}
}
