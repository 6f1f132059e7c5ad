/*
 * Asset type holding one minion card's name, animator, life, attack, energy cost and voice clip;
 * the create-menu attribute lets new cards be made in the editor.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "_NewCardMinion", menuName = "_cov/_NewCardMinion")]
public class _CardMinionScriptable : ScriptableObject
{
    public string _Name;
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
