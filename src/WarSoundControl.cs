/*
 * Plays battle sound effects in two ways: short clips go through this object's AudioSource as
 * one-shots, and looping sounds use AudioSources created from prefabs and cached by name. Both
 * load from "Sound/war/" in Resources and do nothing while the effect-mute value read in Start is
 * nonzero. Some play methods also stop the run loop, depending on StopRunMode.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarSoundControl:MonoBehaviour {
	private Dictionary<string,AudioSource> audioDict;
	private AudioSource _audio;

	private int _effectMute;

	/// <summary>
	/// Can only go down: starting at 2, setting 3 is ignored, and setting 0 then 1 leaves 0. The
	/// value picks which event stops the run loop: 0 the ICAudio loop, 1 the MAudio loop, 2 any
	/// siege1-3 sound.
	/// </summary>
	private int _stopRunMode = 2;
	public int StopRunMode {
		private get{return _stopRunMode;}
		set {
			if (value < _stopRunMode) {
				_stopRunMode = value;
			}
		}
	}

	void Awake() {
		_audio = this.GetComponent<AudioSource>();
		audioDict = new Dictionary<string, AudioSource>();
	}

	void Start() {
		// Read once here, so later changes to the setting are not seen by this component.
		_effectMute = data.LocalData.Inst.MusicEffectMute;
	}

	void Update() {

	}

	public void PlayDragon(string gid) {
		_playSound(gid, 1.0f);
	}

	public void PlayRound() {
		_playSound("round", 1.0f);
	}

	public void PlayWin() {
		_playSound("win", 1.0f);
	}

	public void PlayFail() {
		_playSound("fail", 1.0f);
	}

	public void PlayHeroCatch() {
		_playSound("hero_catch", 1.0f);
	}
	
	public void PlayWallFall() {
		_playSound("wall_fall", 1.0f);
	}

	public void PlayICAudio() {
		_playLoopSound("ICAudio");
		if (StopRunMode == 0) {
			StopRunAudio();
		}
	}

	public void PlayMAudio() {
		_playLoopSound("MAudio");
		if (StopRunMode == 1) {
			StopRunAudio();
		}
	}
	
	public void PlayRunAudio() {
		_playLoopSound("RunAudio");
	}

	public void PlayS1Sound() {
		_playSound("siege1", 0.3f);
		if (StopRunMode == 2) {
			StopRunAudio();
		}
	}
	
	public void PlayS2Sound() {
		_playSound("siege2", 0.3f);
		if (StopRunMode == 2) {
			StopRunAudio();
		}
	}
	
	public void PlayS3Sound() {
		_playSound("siege3", 0.3f);
		if (StopRunMode == 2) {
			StopRunAudio();
		}
	}

	public void PlayWallCannonSound() {
		_playSound("siege2", 0.3f);
	}

	public void StopAllLoopSounds() {
		StopICAudio();
		StopMAudio();
		StopRunAudio();
	}

	/// <summary>
	/// Acts only on cached loop sources; one-shots already playing on _audio are unaffected.
	/// </summary>
	public void PauseAllLoopSounds(bool pause) {
		foreach (AudioSource au in audioDict.Values) {
			if (pause) {
				au.Pause();
			}else {
				au.UnPause();
			}
		}
	}
	
	public void StopICAudio() {
		_stopLoopSound("ICAudio");
	}

	public void StopMAudio() {
		_stopLoopSound("MAudio");
	}
	
	public void StopRunAudio() {
		_stopLoopSound("RunAudio");
	}

	private void _playSound(string soundName, float volumn = 1.0f) {
		if (_effectMute != 0) {
			return;
		}

		AudioClip ac = Resources.Load<AudioClip>(GameUtils.FormatStr("Sound/war/{0}", soundName));
		if(ac != null) {
			_audio.PlayOneShot(ac, volumn);
		}
	}

	private void _playLoopSound(string prefabName) {
		if (_effectMute != 0) {
			return;
		}
		
		AudioSource au;
		// On a miss the prefab is instantiated once and cached; a missing prefab caches nothing,
		// so each later call loads again.
		if (!audioDict.TryGetValue(prefabName, out au)) {
			GameObject go = Resources.Load<GameObject>(GameUtils.FormatStr("Sound/war/{0}", prefabName));
			if (go != null) {
				GameObject tgo = (GameObject)GameObject.Instantiate(go);
				au = tgo.GetComponent<AudioSource>();
				audioDict[prefabName] = au;
			}
		}
		// Skipping a source that is already playing keeps a running loop from restarting.
		if (au != null && !au.isPlaying) {
			au.Play();
		}
	}

	/// <summary>
	/// Unlike playing, stopping ignores mute, and stopping a name never played does nothing.
	/// </summary>
	private void _stopLoopSound(string prefabName) {
		AudioSource au;
		if (audioDict.TryGetValue(prefabName, out au)) {
			if (au.isPlaying) {
				au.Stop();
			}
		}
	}
}
