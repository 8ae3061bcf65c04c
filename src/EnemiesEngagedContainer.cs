using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the enemies fighting the player. The player is in a fight while the list is not empty.
/// </summary>
public class EnemiesEngagedContainer : MonoBehaviour
{
    List<Attackable> enemies = new List<Attackable>();

    public void AddEnemy(Attackable enemy)
    {
        enemies.Add(enemy);
        GetComponent<PlayerComponent>().isInFighting = enemies.Count > 0;
    }

    public void RemoveEnemy(Attackable enemy)
    {
        enemies.Remove(enemy);
        GetComponent<PlayerComponent>().isInFighting = enemies.Count > 0;
    }
}
