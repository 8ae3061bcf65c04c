/*
 * Plays a random source after a random wait between minWait and maxWait seconds, then schedules
 * itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MantaScreams : MonoBehaviour
{
	public float maxWait = 7.0f, minWait = 2.0f;
	public AudioSource[] sources;
	// Start is called before the first frame update
	void Start()
	{
		StartCoroutine(ScreamDelay());
	}
	IEnumerator ScreamDelay()
	{
		yield return new WaitForSeconds(Random.Range(minWait, maxWait));
		// Integer Range excludes the upper bound, so choice stays a valid index.
		int choice = Random.Range(0, sources.Length);
		sources[choice].Play();
		StartCoroutine(ScreamDelay());
	}
}
