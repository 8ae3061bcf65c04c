/*
 * ClickCredit toggles a flag that Update copies into the animator's isIn bool every frame.
 */
using UnityEngine;

public class Credit : MonoBehaviour {
    public Animator anim;
    public GameObject credits;
    public Transform origin, shown;
    bool show;
    Vector3 refPos;

    void Update() {
        anim.SetBool("isIn", show);
    }

    public void ClickCredit() {
        show = !show;
    }

}
