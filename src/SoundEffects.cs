/*
 * Plays the clips through the AudioSource on its own object. The last instance to wake becomes the
 * static instance, so each scene's new SoundEffects replaces the previous one.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {

	public AudioClip buttonClick;
	public AudioClip buttonClick2;
	public AudioClip buttonClick3;
	public AudioClip buttonClickFail;
	public AudioClip carChangeSound;
	public AudioClip winSound;
	public AudioClip deathSound;

	public static SoundEffects instance;

	private AudioSource audioSource;

	void Awake() {
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void playSound(AudioClip clip) {
		audioSource.PlayOneShot(clip);
	}
}
