using UnityEngine;

/// <summary>
/// The player character: the weapons it carries and its death.
/// </summary>
public class DemoRpgCharaCS : MonoBehaviour {

	public GameObject Bat;
	public GameObject Pistol;
	public GameObject Rifle;

	/// <summary>
	/// Shows the owned weapons and saves the best owned tier as "Weapon" (bat 1, pistol 2, rifle 3)
	/// and how many are owned as "WeaponPicked".
	/// </summary>
	public void UpdateWeapons(){
		bool bat = PlayerPrefs.GetInt ("MyBat") == 1;
		bool pistol = PlayerPrefs.GetInt ("MyPistol") == 1;
		bool rifle = PlayerPrefs.GetInt ("MyRifle") == 1;
		Bat.SetActive (bat);
		Pistol.SetActive (pistol);
		Rifle.SetActive (rifle);
		PlayerPrefs.SetInt ("Weapon", rifle ? 3 : pistol ? 2 : bat ? 1 : 0);
		PlayerPrefs.SetInt ("WeaponPicked", (bat ? 1 : 0) + (pistol ? 1 : 0) + (rifle ? 1 : 0));
	}

	public void PlayerDead(){
		GetComponent<Animator> ().SetTrigger ("Death");
		ChangePlayerMode (true);
	}

	public void ChangePlayerMode(bool dead){
		GetComponent<Animator> ().SetBool ("Dead", dead);
	}
}
