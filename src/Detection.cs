/*
 * Reacts to collisions on its object: enemy hands or bar, a wolf head or an enemy bullet deal
 * fixed damage through Game_Controller, and objects tagged "DO" are picked up. Pickups store owned
 * weapons in PlayerPrefs, add cash, start "GameUp" or restore health, then refresh the player's
 * weapons, play PickUpSound and destroy the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class Detection : MonoBehaviour {

    public DemoRpgCharaCS player;
    public AudioClip PickUpSound;

    void OnCollisionEnter(Collision collision)
    {
        // Because && binds tighter than ||, hands or bar count only under a root tagged Enemy, the
        // wolf head only under a Dog root, and an EnemyBullet counts under any root.
        if ((collision.gameObject.name == "mixamorig:RightHand"|| collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar") && collision.gameObject.transform.root.tag == "Enemy" ||
           (collision.gameObject.name == "STANDARD_WOLF_ Head"&&  collision.gameObject.transform.root.tag == "Dog") || collision.gameObject.name == "EnemyBullet")
        {
            // Disabling the attacker's collider stops that object from hitting again.
            if (collision.gameObject.name == "EnemyBullet")
                collision.gameObject.GetComponent<SphereCollider>().enabled = false;
            else
                collision.gameObject.GetComponent<BoxCollider>().enabled = false;
            switch (collision.gameObject.name)
            {
                case "mixamorig:RightHand":
                case "mixamorig:LeftHand":
                    Game_Controller.Instance.Damage(1.5f);
                    break;
                case "Bar":
                    Game_Controller.Instance.Damage(2.5f);
                    break;
                case "STANDARD_WOLF_ Head":
                    Game_Controller.Instance.Damage(1.5f);
                    break;
                case "EnemyBullet":
                    Game_Controller.Instance.Damage(4.5f);
                    break;
            }
        }

        // Any DO-tagged object is consumed even if its name matches no case below; the names end
        // in "(Clone)" as spawned instances.
        if (collision.gameObject.tag == "DO")
        {
            switch (collision.gameObject.name)
            {
                case "Bar(Clone)":
                    PlayerPrefs.SetInt("MyBat", 1);
                    break;
                case "Pistol(Clone)":
                    PlayerPrefs.SetInt("MyPistol", 1);
                    break;
                case "Rifle(Clone)":
                    PlayerPrefs.SetInt("MyRifle", 1);
                    break;
                case "Key(Clone)":
                    Game_Controller.Instance.startActionOfTheGame("GameUp");
                    break;
                case "Money(Clone)":
                    // GetInt gives 0 for a missing key, so the first pickup stores 100.
                    PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100);
                    Game_Controller.Instance.Cash_Picked();
                    break;
                case "HealthBox(Clone)":
                    Game_Controller.Instance.addHealth(100f);
                    break;
            }

            player.UpdateWeapons();
            Game_Controller.Instance.Play_Sound(PickUpSound);
            Destroy(collision.gameObject);
        }
    }

}
