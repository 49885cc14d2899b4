/*
 * Holds a serializable mute flag and three volume levels, which Init resets to full and unmuted.
 */
using UnityEngine;

[System.Serializable]
public class SoundVolume
{
	public bool Mute;
	public float BGM = 1.0f;
	public float Voice = 1.0f;
	public float SE = 1.0f;

	// 初期化
	public void Init()
	{
		BGM = 1.0f;
		Voice = 1.0f;
		SE = 1.0f;
		Mute = false;
	}
}
