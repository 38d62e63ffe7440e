using UnityEngine;

/// <summary>
/// Puts its guard on the scene's Indicator and drives the guard's health bar.
/// </summary>
public class EnemyLocator : MonoBehaviour {

	EnemyCommonBehaviour enemy;

	void Awake(){
		enemy = GetComponent<EnemyCommonBehaviour> ();
	}

	void Start(){
		FindObjectOfType<Indicator> ().Enemies.Add (gameObject);
	}

	public void updateBarValue(float value){
		enemy.LifeBar.fillAmount = value;
	}

	public void DestroyHealthBar(){
		Destroy (enemy.Canvas);
	}
}
