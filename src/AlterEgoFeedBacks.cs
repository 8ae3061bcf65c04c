/*
 * Holds the boss's animator controller and one clip per sound; BuildBoss creates it in memory and
 * sets only the controller.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Enemies/Alter Ego FeedBacks", order = 3)]
public class AlterEgoFeedBacks : ScriptableObject
{
    public RuntimeAnimatorController animator;

    [Header("Sounds")]
    public AudioClip attackClip;
    public AudioClip dashClip;
    public AudioClip paradeClip;
    public AudioClip blastClip;
    public AudioClip waveClip;
    public AudioClip disappearClip;
    public AudioClip reappearClip;
}
