/*
 * Base for music components: holds one AudioSource; Play and Stop do nothing here.
 */
using UnityEngine;

public class MusicObject : MonoBehaviour
{
	public AudioSource sound;

	virtual public void Play() { }
	virtual public void Stop() { }
}
