using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, muted as the options in Settings say.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource musicSource;
	public AudioSource effectsSource;
	public AudioClip buttonClickSound, pageFlipSound, popSound;

	// Use this for initialization
	void Start () {
		musicSource.mute = !PlayerPrefsHelper.getMusicOption ();
		MuteSounds (!PlayerPrefsHelper.getSoundOption ());
		musicSource.Play ();
	}

	public void PlayButtonClickSound ()
	{
		effectsSource.PlayOneShot (buttonClickSound);
	}

	public void PlayPageFlipSound ()
	{
		effectsSource.PlayOneShot (pageFlipSound);
	}

	public void PlayPopSound ()
	{
		effectsSource.PlayOneShot (popSound);
	}

	public void MuteSounds (bool mute)
	{
		effectsSource.mute = mute;
	}
}
