using UnityEngine;

public class AlterEgoSpecialAttackFX : MonoBehaviour
{
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        // The G key fires the "SpecialAttack" trigger directly.
        if(Input.GetKeyDown(KeyCode.G))
        {
            anim.SetTrigger("SpecialAttack");
        }
    }

    void CastSpecialAttack()
    {

    }
}
