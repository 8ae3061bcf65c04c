/*
 * While a Player-tagged object is inside the trigger, it takes shadowColor and its ombreChara
 * object is hidden. On exit it takes defaultColor and ombreChara is shown again.
 */
using UnityEngine;

public class ShadowZone : MonoBehaviour
{
    public Color defaultColor;
    public Color shadowColor;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // A tagged object without PlayerComponent makes GetComponent return null, and this
            // line throws.
            collision.gameObject.GetComponent<PlayerComponent>().playerColor = shadowColor;
            collision.gameObject.GetComponent<PlayerComponent>().ombreChara.SetActive(false);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // This is set without checking other zones, so leaving one of two overlapping zones
            // restores defaultColor.
            collision.gameObject.GetComponent<PlayerComponent>().playerColor = defaultColor;
            collision.gameObject.GetComponent<PlayerComponent>().ombreChara.SetActive(true);
        }
    }
}
