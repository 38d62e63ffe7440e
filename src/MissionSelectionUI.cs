using UnityEngine;

public class MissionSelectionUI : MonoBehaviour {

	public static MissionSelectionUI instance;

	/// <summary>
	/// 1 unless the mission chosen is 2.
	/// </summary>
	public int Mission_No = 1;

	void Awake(){
		instance = this;
	}
}
