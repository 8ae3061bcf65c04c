/*
 * Base for abilities run by an AlterEgoBehaviour; SetValues must come before LaunchAbility, which
 * dereferences AE. Launching sets launched, used and the owner's usingAbility and hides attaque,
 * while StopAbility clears launched and usingAbility.
 */
using UnityEngine;
using System.Collections;

public abstract class AlterEgoAbility : MonoBehaviour {
    [HideInInspector] public bool launched, used;
    protected AlterEgoBehaviour AE;
    protected AlterEgoBehaviourObject obj;
    protected Rigidbody2D body;

    public virtual void SetValues(AlterEgoBehaviour AEB, AlterEgoBehaviourObject AEObj, Rigidbody2D bd)
    {
        AE = AEB;
        obj = AEObj;
        body = bd;
    }

    public virtual void LaunchAbility()
    {
        launched = true;
        AE.usingAbility = true;
        used = true;
        AE.attaque.SetActive(false);
    }

    public virtual void StopAbility() 
    {
        AE.usingAbility = false;
        launched = false;
    }

    /// <summary>
    /// used stays true after StopAbility until this delay ends.
    /// </summary>
    protected virtual IEnumerator CoolDown(float cd)
    {
        yield return new WaitForSeconds(cd);
        used = false;
    }
}
