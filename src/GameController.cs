using UnityEngine;

/// <summary>
/// The menu-wide controller; Game_Controller is the one of a level.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController Instance;

	public CoinsOffersPanel ref_coinsOfferPanel;
	public SoundController soundController;
	public StoreManager storeManager;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Records the level after the saved "Level" as unlocked in the current mission, never lowering
	/// what was unlocked before.
	/// </summary>
	public void UnlockNextStage(){
		string key = "UnlockedLevel" + MissionSelectionUI.instance.Mission_No;
		int next = PlayerPrefs.GetInt ("Level") + 1;
		if (next > PlayerPrefs.GetInt (key)) {
			PlayerPrefs.SetInt (key, next);
		}
	}
}
