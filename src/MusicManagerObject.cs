/*
 * An asset, made from the Audio Scriptables menu, that holds six music clips and plays none of
 * them itself.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Audio Scriptables/Music Manager", order = 2)]
public class MusicManagerObject : ScriptableObject
{
    public AudioClip ExploClip;
    public AudioClip FrescoAmbientClip;
    public AudioClip DiscoverClip;
    public AudioClip FightClip;
    public AudioClip FightTradeClip;
    public AudioClip EndFightClip;
}
