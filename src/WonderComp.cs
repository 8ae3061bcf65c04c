using UnityEngine;

/// <summary>
/// Raises enterDiscoverEvent or exitDiscoverEvent as a PlayerComponent enters or leaves the
/// collider.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class WonderComp : Detectable
{
    public GameEvent enterDiscoverEvent;
    public GameEvent exitDiscoverEvent;
    // Start is called before the first frame update
    void Start()
    {
        // Start and Update delegate to the Detectable base through HeritedStart and HeritedUpdate.
        HeritedStart();
    }

    // Update is called once per frame
    void Update()
    {
        HeritedUpdate();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.GetComponent<PlayerComponent>() != null)
        {
            //On raise l'event d'arriver sur la zone
            enterDiscoverEvent.Raise();
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.GetComponent<PlayerComponent>() != null)
        {
            //on raise l'events sortie de la zone
            exitDiscoverEvent.Raise();
        }
    }
}
