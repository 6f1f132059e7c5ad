/*
 * Component holding the same stat fields as the card asset (animator, life, attack, energy cost,
 * voice) for use on a scene object.
 */
using UnityEngine;

public class _MinionStats : MonoBehaviour
{
    [Header("Card animation.")]
    public RuntimeAnimatorController _Anim;
    [Header("Card stats.")]
    public int _Life;
    public int _Attack;
    [Header("Card gold.")]
    public int _EnergyNeeded;
    [Header("Card voice.")]
    public AudioClip _Clip;
}
