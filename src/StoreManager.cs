using UnityEngine;

public class StoreManager : MonoBehaviour {

	/// <summary>
	/// Adds to the player's "Cash", the money a continue spends.
	/// </summary>
	public void addCoins(int coins){
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + coins);
	}
}
