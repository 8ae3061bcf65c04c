/*
 * Pressing H fires the "Explode" animator trigger. ExplodeFX starts all ten particle systems in
 * the same frame: two flashes, two bursts, three blasts and three smoke emitters.
 */
using UnityEngine;

public class AlterEgoSpecialLandsFX : MonoBehaviour
{
    public Animator anim;

    public ParticleSystem littleFlash;
    public ParticleSystem bigFlash;

    public ParticleSystem burst;
    public ParticleSystem fatBurst;

    public ParticleSystem blast1;
    public ParticleSystem blast2;
    public ParticleSystem blast3;

    public ParticleSystem smokeMain;
    public ParticleSystem smokeRight;
    public ParticleSystem smokeLeft;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The trigger fires once per press, because GetKeyDown holds only in the frame the key
        // goes down.
        if(Input.GetKeyDown(KeyCode.H))
        {
            anim.SetTrigger("Explode");
        }
    }

    void ExplodeFX()
    {
        littleFlash.Play();
        bigFlash.Play();
        burst.Play();
        fatBurst.Play();
        blast1.Play();
        blast2.Play();
        blast3.Play();
        smokeMain.Play();
        smokeRight.Play();
        smokeLeft.Play();
    }
}
