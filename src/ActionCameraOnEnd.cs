using UnityEngine;

/// <summary>
/// The end-of-level camera: shows the action camera, then ends the level.
/// </summary>
public class ActionCameraOnEnd : MonoBehaviour {

	public GameObject ActionCamera;

	public void _startAction(string action){
		ActionCamera.SetActive (true);
		if (action == "GameOver") {
			Game_Controller.Instance.Level_GameOver ();
		} else if (action == "GameUp") {
			Game_Controller.Instance.Level_Complete ();
		}
	}

	public void resetCamera(){
		ActionCamera.SetActive (false);
	}
}
