using UnityEngine;

/// <summary>
/// On a police cruiser: its front view, whose colliders an alert switches off.
/// </summary>
public class Enemy_FrontView : MonoBehaviour {

	public GameObject FrontView;

	public void Kill_Colliders(){
		foreach (Collider c in FrontView.GetComponentsInChildren<Collider> ()) {
			c.enabled = false;
		}
	}
}
