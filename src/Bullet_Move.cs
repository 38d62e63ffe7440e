/*
 * Moves a bullet forward at a fixed speed, destroys it after a lifetime set by its type, and on
 * any collision messages the struck object before destroying itself.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Move : MonoBehaviour {

	public enum BulletType {
		PistolBullet, RifleBullet, SMGBullet, MachineGunBullet, // Bullet Types

	}
	public BulletType BT;

	float B_Life;

	// Use this for initialization
	void Start () {
		// At 20 units per second, a pistol bullet's 0.15 s lifetime covers about 3 units.
		switch (BT) {
		case BulletType.PistolBullet:
			B_Life = 0.15f;
			break;
		case BulletType.RifleBullet:
			B_Life = 0.2f;
			break;
		case BulletType.SMGBullet:
			B_Life = 0.25f;
			break;
		case BulletType.MachineGunBullet:
			B_Life = 0.3f;
			break;
		default:
			break;
		}
		StartCoroutine (Destroy_Bullet());
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.Translate (Vector3.forward * Time.deltaTime * 20);
	}

	IEnumerator Destroy_Bullet () {
		yield return new WaitForSeconds (B_Life);
		Destroy (gameObject);
	}

	void OnCollisionEnter (Collision Col_Obj) {
		// Objects lacking Hit or Alert methods are skipped without error.
		Col_Obj.gameObject.SendMessage ("Hit", SendMessageOptions.DontRequireReceiver);
		Col_Obj.gameObject.SendMessage ("Alert", SendMessageOptions.DontRequireReceiver);
		Destroy (gameObject);
	}
}
