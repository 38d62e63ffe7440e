/*
 * Plays music and one-shot effects through the AudioSource on its own object, which Awake fetches,
 * so that source must be added first. Effects play only while the "Sound" setting is on;
 * PlayInGameMusic loops its clip without checking either setting.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController instance;

	public AudioClip InGameMusic;
	public AudioClip GameUp;
	public AudioClip GameOver;
	public AudioClip ButtonClick;

	AudioSource aSource;

	void Awake(){
		instance = this;
		aSource = GetComponent<AudioSource> ();
	}

	public void PlayInGameMusic(){
		aSource.clip = InGameMusic;
		aSource.loop = true;
		aSource.Play ();
	}

	public void PlayGameUp(){
		PlayOnce (GameUp);
	}

	public void PlayGameOver(){
		PlayOnce (GameOver);
	}

	public void PlayButtonClick(){
		PlayOnce (ButtonClick);
	}

	void PlayOnce(AudioClip clip){
		if (Constants.isSoundOn ()) {
			aSource.PlayOneShot (clip);
		}
	}
}
