using UnityEngine;

/// <summary>
/// Plays the music and the sound effects at the levels of the stored sound settings.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public SoundVolume volume = new SoundVolume();
	public AudioSource BGMsource;
	public AudioSource SEsource;
	public AudioClip[] SE;

	// Set before any Start, so every script can play through it at once.
	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Plays the index-th sound effect at the SE level; nothing when muted.
	/// </summary>
	public void PlaySE (int index) {
		if(volume.Mute) return;
		SEsource.PlayOneShot(SE[index], volume.SE);
	}

	public void StopBGM () {
		BGMsource.Stop();
	}
}
