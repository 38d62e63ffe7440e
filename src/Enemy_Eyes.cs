using UnityEngine;

/// <summary>
/// The guard's sight: while enabled, the player entering it alerts the guard.
/// </summary>
public class Enemy_Eyes : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (enabled && other.tag == "Player") {
			transform.root.gameObject.SendMessage ("Alert");
		}
	}
}
