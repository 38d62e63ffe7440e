using UnityEngine;

public class Player_Controller : MonoBehaviour {

	public float RunSpeed = 6f;

	/// <summary>
	/// How much noise the player makes: its speed over the last frame, 0 standing still, 1 at a run.
	/// </summary>
	[HideInInspector]
	public float val;

	Vector3 lastPosition;

	void Start(){
		lastPosition = transform.position;
	}

	void Update(){
		if (Time.deltaTime > 0) {
			val = Mathf.Clamp01 (Vector3.Distance (transform.position, lastPosition) / Time.deltaTime / RunSpeed);
		}
		lastPosition = transform.position;
	}
}
