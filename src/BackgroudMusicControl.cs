/*
 * Plays a looping background clip that fades in from silence, adding 0.1 volume every 0.3 seconds
 * of accumulated time until it reaches 1.
 */
using UnityEngine;

public class BackgroudMusicControl : MonoBehaviour {

	public AudioClip bgMusicClip;

	float volume = 0;

	AudioSource audioSource;
	float passTime = 0;
	private bool mute;

	void Awake()
	{
		_inst = this;
		// A nonzero stored value means muted; muted music is not started in Start.
		mute = data.LocalData.Inst.MusicBgMute != 0;
	}
	
	void Start () {

		audioSource = GetComponent<AudioSource>();

		if (bgMusicClip != null)
		{
			audioSource.clip = bgMusicClip;
		}

		audioSource.volume = 0;
		audioSource.loop = true;

		if (!mute)
		{
			audioSource.Play();
		}
    }


	void FixedUpdate()
	{
		if (volume.Equals(1)) {
			return;
		}


		passTime += Time.deltaTime;

		if (passTime >= 0.3f) {
			passTime = 0f;

			volume += 0.1f;
			volume = Mathf.Min(volume, 1);
			audioSource.volume = volume;
		}
	}
	
	public void AdjustVolume()
	{
	}

	public void StopMusic()
	{
		audioSource.Stop();
	}

	public void PlayMusic()
	{
		audioSource.PlayDelayed(0.05f);
	}
	
	
	private static BackgroudMusicControl _inst;

	public static BackgroudMusicControl Inst
	{
		get
		{
			return _inst;
		}
	}

	public bool Mute
	{
		get
		{
			return mute;
		}
		set
		{
			// Clearing mute does not restart playback; PlayMusic must be called for that.
			mute = value;

			if (mute) {
				StopMusic();
			}
		}
	}
}
