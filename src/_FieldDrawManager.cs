/*
 * Holds the minion and energy card prefabs that the draw field and the enemy energy placement
 * clone.
 */
using UnityEngine;

public class _FieldDrawManager : MonoBehaviour
{
    [Header("Prefab reference.")]
    public GameObject _CardMinionPrefab;
    public GameObject _CardEnergyPrefab;
}
