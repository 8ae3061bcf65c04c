/*
 * Play and Stop only forward to the empty base versions.
 */
using UnityEngine;

public class FightMusic : MusicObject
{
	override public void Play()
	{
		base.Play();
	}
	override public void Stop()
	{
		base.Stop();
	}
}
