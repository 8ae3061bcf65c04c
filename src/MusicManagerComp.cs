/*
 * Fills six audio sources with clips from a shared asset and switches between exploration, fight
 * and trade-fight music on request. The discover track fades by volume each frame while its flag
 * is set or cleared. Entering the fresco ambient fades the three main tracks to silence without
 * stopping them. Leaving fades the ambient out and stops it, then fades the tracks back to the
 * volumes read at start. Stored coroutine handles let each direction cancel the other's fades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManagerComp : MonoBehaviour
{
	public MusicManagerObject clips;

	public AudioSource exploMusic;
	public AudioSource discorverMusic;
	public AudioSource fightMusic;
    public AudioSource fightTradeMusic;
	public AudioSource frescoAmbient;
	public AudioSource endFightSound;

    private int hitsTaken = 0;
    private bool shouldPlayDiscoverMusic;
    private float refVolumeDiscover;
    private List<AudioSource> musics = new List<AudioSource>();
    private int indexToPlay;

    /// <summary>
    /// Inspector volumes, read in Start before any fade, used as targets by FadePlayMusic.
    /// </summary>
    private float originalExploVol, originalFightVol, originalFightTradeVol, originalFrescoVol;
    private float[] refsVolumes = new float[5];

    /// <summary>
    /// One slot per main track, in the order explo, fight, fight trade.
    /// </summary>
    private Coroutine[] fadeStops = new Coroutine[3];
    private Coroutine[] fadePlay = new Coroutine[3];
    private Coroutine fadeStopAmbient;

    // Start is called before the first frame update
    void Start()
    {
		exploMusic.clip = clips.ExploClip;
		frescoAmbient.clip = clips.FrescoAmbientClip;
		discorverMusic.clip = clips.DiscoverClip;
        fightMusic.clip = clips.FightClip;
        fightTradeMusic.clip = clips.FightTradeClip;
		endFightSound.clip = clips.EndFightClip;

		originalExploVol = exploMusic.volume;
		originalFightVol = fightMusic.volume;
		originalFightTradeVol = fightTradeMusic.volume;
		originalFrescoVol = frescoAmbient.volume;

        exploMusic.Play();
	}

    // Update is called once per frame
    void Update()
    {
        if(shouldPlayDiscoverMusic)
        {
            // PlayDiscoverMusic starts the discover music; here only its volume eases toward 1 or 0
            // over about a second.
            discorverMusic.volume = Mathf.SmoothDamp(discorverMusic.volume, 1.0f, ref refVolumeDiscover, 1.0F);
		}
        else
        {
            discorverMusic.volume = Mathf.SmoothDamp(discorverMusic.volume, 0.0f, ref refVolumeDiscover, 1.0F);
        }
		
	}

    public void PlayDiscoverMusic()
    {
        shouldPlayDiscoverMusic = true;
        // Repeated calls must not restart the track from its beginning.
        if (!discorverMusic.isPlaying)
        {
            discorverMusic.Play();
        }
	}

    public void StopDiscoverMusic()
    {
		shouldPlayDiscoverMusic = false;
	}
    
    public void PlayFightMusic()
    {
        exploMusic.Stop();
        fightMusic.Play();
    }

    public void PlayExploMusic()
    {
        fightMusic.Stop();
        fightTradeMusic.Stop();
        exploMusic.Play();
    }

	public void PlayFrescoAmbient()
	{
		// Cancels the ambient's fade-out still running from StopFrescoAmbient, which would
		// otherwise lower it again and stop it.
		if (fadeStopAmbient != null)
		{
			StopCoroutine(fadeStopAmbient);
		}
		frescoAmbient.volume = originalFrescoVol;
		frescoAmbient.Play();
		for (int i = 0; i < fadePlay.Length; i++)
		{
			if (fadePlay[i] != null)
			{
				StopCoroutine(fadePlay[i]);
			}
		}
		// Passing false keeps the tracks playing at zero volume, so they resume in place when
		// faded back.
		fadeStops[0] = StartCoroutine(FadeStopMusic(exploMusic, 0.05f, false));
		fadeStops[1] = StartCoroutine(FadeStopMusic(fightMusic, 0.05f, false));
		fadeStops[2] = StartCoroutine(FadeStopMusic(fightTradeMusic, 0.05f, false));
    }

	public void StopFrescoAmbient()
	{
		fadeStopAmbient = StartCoroutine(FadeStopMusic(frescoAmbient, 0.05f, true));
        // Stops fade-outs still running so they cannot pull the fading-in tracks back down.
        for (int i = 0; i < fadeStops.Length; i++)
        {
            if (fadeStops[i] != null)
            {
				StopCoroutine(fadeStops[i]);
			}
        }
		fadePlay[0] = StartCoroutine(FadePlayMusic(exploMusic, 0.05f, originalExploVol));
		fadePlay[1] = StartCoroutine(FadePlayMusic(fightMusic, 0.05f, originalFightVol));
		fadePlay[2] = StartCoroutine(FadePlayMusic(fightTradeMusic, 0.05f, originalFightTradeVol));
    }

    public void PlayFightTradeMusic()
    {
        
        // Keeps repeated calls from restarting the trade track.
        if (!fightTradeMusic.isPlaying)
        {
            fightMusic.Stop();
            exploMusic.Stop();
            fightTradeMusic.Play();
        }
    }

    public void ResetHitsTaken()
    {
        hitsTaken = 0;
    }

    private IEnumerator LaMusiqueDeCombatSeVener()
    {
        fightMusic.Stop();
        exploMusic.Stop();
        yield return new WaitForSeconds(0.4f);
        fightTradeMusic.Play();
    }

    IEnumerator FadeStopMusic(AudioSource source, float decrement, bool shouldStop)
	{
        // Lowers the volume by decrement every 0.1 s of real time, ignoring time scale. With 0.05
        // from volume 1 that is 20 steps, about 2 s.
        while (source.volume > 0.0f)
		{
            source.volume -= decrement;
			yield return new WaitForSecondsRealtime(0.1f);
		}
        if(shouldStop)
        {
            source.Stop();
		}
	}

	IEnumerator FadePlayMusic(AudioSource source, float increment, float originalVol)
	{
		while (source.volume < originalVol)
		{
			source.volume += increment;
			yield return new WaitForSecondsRealtime(0.1f);
		}
		// Steps can overshoot: a target of 0.72 from 0 ends at 0.75 after 15 steps, so it is
		// clamped back.
		if (source.volume > originalVol)
        {
			source.volume = originalVol;
		}
	}

	public void PlayOneEndFightJingle()
	{
		endFightSound.Play();
	}

}
