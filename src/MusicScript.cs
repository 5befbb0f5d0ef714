/*
 * Keeps one music player alive across scene loads. The first instance registers itself and is kept
 * on load, and any later copy destroys its own game object. The static pause and resume calls do
 * nothing until an instance exists.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
	private static MusicScript _instance;

	public static MusicScript instance
	{
		get
		{
			return _instance;
		}
	}

	private AudioSource audioSource;

	void Awake()
	{
		if (_instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			_instance = GetComponent<MusicScript>();
			audioSource = GetComponent<AudioSource>();
			DontDestroyOnLoad(gameObject);
		}
	}

	public static void pause()
	{
		if (instance != null)
		{
			instance.audioSource.Pause();
		}
	}

	public static void resume()
	{
		if (instance != null)
		{
			instance.audioSource.UnPause();
		}
	}
}
