/*
 * Runs a death sequence. DeathFX, or ticking triggerFx in the inspector, fires the "Death"
 * trigger. CastBeacon starts the particles and turns on camera shake. BigFlash stops the shake,
 * plays the flash and hides the boss and shadow sprites. While isShaking is set, Update writes
 * shakeAmplitude into the virtual camera's Perlin noise gain every frame. Start must have cached
 * that noise component before BigFlash or Update uses it.
 */
using UnityEngine;
using Cinemachine;

public class AlterEgoDeathFXAnimManager : MonoBehaviour
{
    public CinemachineVirtualCamera cam;
    CinemachineBasicMultiChannelPerlin noiseCam;
    public Animator anim;

    public GameObject alterEgoObject;
    public ParticleSystem sparks;
    public ParticleSystem beaconUp;
    public ParticleSystem smallBeaconUp;
    public ParticleSystem redBeacon;
    public ParticleSystem bigFlash;

    public SpriteRenderer bossSprite;
    public SpriteRenderer shadowSprite;
    public bool triggerFx;
    public float shakeAmplitude;
    bool isShaking;

    public ParticleSystem particlesUp;


    void Start()
    {
        noiseCam = cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
    }

    public void DeathFX()
    {
        anim.SetTrigger("Death");
    }

    public void CastBeacon()
    {
        isShaking = true;
        sparks.Play();
        beaconUp.Play();
        particlesUp.Play();
        redBeacon.Play();
     
    }

    public void CastSmallBeacon()
    {

        smallBeaconUp.Play();
    }

    public void BigFlash()
    {
        // Update stops writing the gain once isShaking is false, so it is zeroed here; otherwise
        // the last amplitude would remain.
        noiseCam.m_AmplitudeGain = 0;
        isShaking = false;
        bigFlash.Play();
        bossSprite.enabled = false;
        shadowSprite.enabled = false;
    }

    void Update()
    {
        if(isShaking)
        {
            noiseCam.m_AmplitudeGain = shakeAmplitude;
        }

        if (triggerFx)
        {
            // The flag is cleared first, so one tick of the box fires the trigger once rather than
            // every frame.
            triggerFx = false;
            DeathFX();
        }
    }

    public void StopDeath()
    {
        anim.SetTrigger("StopDeath");
    }

    public void Deactivate()
    {
        alterEgoObject.SetActive(false);
    }
}
