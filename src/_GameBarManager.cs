using UnityEngine;

/// <summary>
/// Layout values for the hand slots, used as offsets from the bar object's own position.
/// </summary>
public class _GameBarManager : MonoBehaviour
{
    [Header("Position of card hand slots.")]
    [SerializeField] private float _xStartPostion;
    [SerializeField] private float _xJump;
    [SerializeField] private float _yStartPostion;

    [Header("Card shown on hand at same time.")]
    public int _CardShownOnHand = 6;

    /// <summary>
    /// Czyta x mapowanie
    /// </summary>
    public float _XStartPostion => _xStartPostion;
    /// <summary>
    /// czyta przesuniecie
    /// </summary>
    public float _XJump => _xJump;
    /// <summary>
    /// czytanie Y mapowanie
    /// </summary>
    public float _YStartPostion => _yStartPostion;
}
