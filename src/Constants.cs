using UnityEngine;

/// <summary>
/// The player's settings: "Sound" and "Music" are 1 when on, and on when never set.
/// </summary>
public static class Constants {

	public static bool isSoundOn(){
		return PlayerPrefs.GetInt ("Sound", 1) == 1;
	}

	public static bool isMusicOn(){
		return PlayerPrefs.GetInt ("Music", 1) == 1;
	}
}
