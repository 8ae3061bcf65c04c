/*
 * Eases the sound's volume toward full after Play and toward silence after Stop, smoothing over
 * about a second each frame.
 */
using UnityEngine;

public class AmbientMusic : MusicObject
{
	private float refVolume;
	private bool playing = true;
	void Update()
	{
		if (playing)
		{
			sound.volume = Mathf.SmoothDamp(sound.volume, 1.0f, ref refVolume, 1.0f);
		}
		else
		{
			sound.volume = Mathf.SmoothDamp(sound.volume, 0.0f, ref refVolume, 1.0f);
		}
	}
	override public void Play()
	{
		base.Play();
		playing = true;
	}
	override public void Stop()
	{
		base.Stop();
		playing = false;
	}
}
