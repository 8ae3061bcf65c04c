/*
 * Start deactivates bulgeObject, so the object begins inactive whatever its state in the scene.
 */
using UnityEngine;

public class BulgingSprite : MonoBehaviour
{
    public float speed;
    public GameObject bulgeObject;
    public float scale;

    void Start()
    {
        bulgeObject.SetActive(false);
    }

    void Update()
    {
        
    }

    public void BulgeTrigger()
    {
        
    }
}
