using System.Collections.Generic;
using UnityEngine;

public class Indicator : MonoBehaviour {

	public List<GameObject> Enemies = new List<GameObject> ();

	/// <summary>
	/// Distance from the player to the nearest guard that still exists; 0 when none.
	/// </summary>
	public float getDistance(){
		GameObject player = GameObject.Find ("Player");
		float nearest = float.MaxValue;
		foreach (GameObject enemy in Enemies) {
			if (enemy != null) {
				nearest = Mathf.Min (nearest, Vector3.Distance (player.transform.position, enemy.transform.position));
			}
		}
		return nearest == float.MaxValue ? 0 : nearest;
	}
}
