/*
 * Loads five clips at wake-up and plays them by index. Music plays on a looping source and effects
 * play as one-shots on another, each gated by the app-wide music and sound flags. The indexes
 * follow InitSounds: 0 music, 1 boom, 2 star, 3 finish, 4 button.
 */
using UnityEngine;

public class FDSoundManager : MonoBehaviour {

	private AudioClip[] sounds;

	public AudioSource sound;
	public AudioSource music;
	public float soundVolume = 1.0f;
	public float musicVolume = 0.5f;

	/// <summary>
	/// Stays 0 within this class, so refreshMusic plays the music clip.
	/// </summary>
	private int musicSourceIndex;

	public void Awake() {
		InitSounds();
	}

	public void Start() {
		sound.volume = soundVolume;
		music.volume = musicVolume;
		refreshMusic();
	}

	public void refreshMusic() {
		if(FDApp.music) {
			onMusic(musicSourceIndex);
		} else {
			music.Stop();
		}
	}

	public void onMusic(int index) {
		if(FDApp.music) {
			music.clip = sounds[index];
			// loop is set after Play, which works because loop is read while the source plays.
			music.Play();
			music.loop = true;
		}
	}

	public void onSound(int index, bool loop) {
		if(FDApp.sound) {
			sound.clip = sounds[index];
			sound.PlayOneShot(sound.clip);
		}
	}

	private void InitSounds() {
		sounds = new AudioClip[5];
		sounds[0] = Resources.Load("Audio/music") as AudioClip;
		sounds[1] = Resources.Load("Audio/boom") as AudioClip;
		sounds[2] = Resources.Load("Audio/star") as AudioClip;
		sounds[3] = Resources.Load("Audio/finish") as AudioClip;
		sounds[4] = Resources.Load("Audio/button") as AudioClip;
	}
	
}
