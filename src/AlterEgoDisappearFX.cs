/*
 * Fades a sprite in or out through its material's "_Offset" float, which runs from 0, hidden, to
 * 1.1, shown. Disappear and Reappear, also bound to the C and V keys, set which way the offset
 * moves each frame. Movement stops at the bound it heads for. Particles emit only while it moves,
 * and they follow the fade edge.
 */
using UnityEngine;

public class AlterEgoDisappearFX : MonoBehaviour
{
    public SpriteRenderer sprite;
    Texture2D spriteTex;
    bool isDisappearing;
    bool isAppearing;
    float offsetDisappear;
    /// <summary>
    /// The offset changes this much per frame, not per second. At 0.05 a full fade from 1.1 to 0
    /// takes 22 frames, so its duration depends on frame rate.
    /// </summary>
    public float speedDisappear = 0.05f;

    public GameObject particlesDisappearObject;
    public ParticleSystem particlesDisappear;
    public float particleSpeedDisappear = 0.2f;
    public float particleAmount = 50f;

    public bool isVisibleOnStart = true;



    void Start()
    {
        spriteTex = sprite.sprite.texture;
        if(isVisibleOnStart)
        {
            offsetDisappear = 1.1f;
        }
        else
        {
            offsetDisappear = 0;
        }
        
    }

    public void Disappear()
    {
        
        isDisappearing = true;
        isAppearing = false;
    }

    public void Reappear()
    {
        
            isAppearing = true;
            isDisappearing = false;
    }

    void Update()
    {
        // This is sent before the clamp below, so the shader can receive last frame's value up to
        // one step outside 0..1.1. For example, 0.02 - 0.05 arrives once as -0.03.
        sprite.material.SetFloat("_Offset", offsetDisappear);


        offsetDisappear = Mathf.Clamp(offsetDisappear, 0f, 1.1f);
        // The emitter's height tracks the offset: y is 3.19 when fully shown and 0 when hidden.
        particlesDisappear.transform.localPosition = new Vector3 (0, 2.9f * offsetDisappear, -0.5f);

        if (isDisappearing)
        { 
            offsetDisappear -= speedDisappear;
        }

        if (isDisappearing && offsetDisappear <= 0)
        {
            isDisappearing = false;
        }

        if (isAppearing && offsetDisappear >= 1.1f)
        {
            isAppearing = false;
        }

        if (isAppearing)
        {
            offsetDisappear += speedDisappear;
        }


        // Emission is set every frame, so it switches off in the first frame after either bound is
        // reached.
        if (!isAppearing && !isDisappearing)
        {
            var em = particlesDisappear.emission;
            em.rateOverTime = 0f;
        }
        else
        {
            var em = particlesDisappear.emission;
            em.rateOverTime = particleAmount;
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            Disappear();
        }

        if(Input.GetKeyDown(KeyCode.V))
        {
            Reappear();
        }
    }
}
