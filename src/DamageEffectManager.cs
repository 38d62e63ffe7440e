/*
 * On contact with an object that has Enemy_Behaviour, sends damageValue to its Enemy_Health,
 * spawns Effect at the first contact point for two seconds, and plays a random hit clip.
 */
using UnityEngine;

public class DamageEffectManager : MonoBehaviour {
	public GameObject Effect;

	public AudioClip[] HitSounds;
	AudioSource aSource;
	public float damageValue = 25;

	void Start () 
	{
		if(transform.root.GetComponent<AudioSource>())
		{
			aSource = transform.root.GetComponent<AudioSource>();
		}
	}

	void Update ()
	{
	
	}



	void OnCollisionEnter(Collision Other) 
	{
		ContactPoint contact = Other.contacts[0];

			if(Other.gameObject.GetComponent<Enemy_Behaviour>())				
			{

				Other.gameObject.GetComponent<Enemy_Behaviour>().Enemy_Health( damageValue );
				GameObject hitEffect = Instantiate(Effect, contact.point, Quaternion.identity);
				// Integer Random.Range excludes its upper bound, so three clips give an index from
				// 0 to 2.
				aSource.PlayOneShot( HitSounds[Random.Range(0,HitSounds.Length)]  );
				Destroy(hitEffect, 2 );
			}
		}
}
