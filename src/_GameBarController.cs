using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the hand bar at Start, one slot prefab instance per card shown on hand, laid out in a
/// row.
/// </summary>
public class _GameBarController : MonoBehaviour
{
    public GameObject _FieldSlotPrefab;//karta, przewidziana do spawnu
    public Transform _FieldSlotParent;

    private float _currentXPosition;
    private List<GameObject> _fieldSlotList = new List<GameObject>();

    /// <summary>
    /// Each read searches the scene and uses the first _GameBarManager found.
    /// </summary>
    public _GameBarManager _BarManager => FindObjectOfType<_GameBarManager>();

    private int _currentAmountOfCardOnHand => _BarManager._CardShownOnHand;

    private void Start()
    {
        _PrepareHandSlots();
    }

    /// <summary>
    /// Sprawdza czy jest miejsce aby karta mogla zostac wlozona w slot
    /// </summary>
    /// <returns>w zaleznosci czy jest albo nie jest miejsce na komorki</returns>
    public bool __CheckIsAnyFieldPileFree()
    {
        foreach (var item in _fieldSlotList)
        {
            if (item.GetComponent<_GameBarSlotController>().__IsThereFieldHandSlotFree())
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Zwraca referencje do wolnego parenta, na ktory gracz moze wstawic karte
    /// </summary>
    /// <returns>referencje do parenta lub null jezeli nie ma miejsca</returns>
    public Transform _GetNextFreeFieldPileFree()
    {
        foreach (var item in _fieldSlotList)
        {
            var controller = item.GetComponent<_GameBarSlotController>();
            if (controller.__IsThereFieldHandSlotFree())
            {
                return controller._GetFieldHandSlotAddonReference();
            }
        }
        return null;
    }
    /// <summary>
    /// Stworz i przygotuj wolne miejscena sloty do przytrzymania karty na pasku w dolnej czesci pola badz ukryciu zna na 
    /// </summary>
    public void _PrepareHandSlots()
    {
        // With start 0, jump 100 and six cards, the x offsets are 0, 100, ..., 500 from the bar's
        // position, and y is the same for every slot.
        _currentXPosition = _BarManager._XStartPostion;
        for (int i = 0; i < _currentAmountOfCardOnHand; i++)
        {
            var Position = new Vector3(transform.position.x + _currentXPosition, transform.position.y + _BarManager._YStartPostion, transform.position.z);
            GameObject slot = Instantiate(_FieldSlotPrefab);
            // SetParent keeps world position, so the assignment below is what actually places the
            // slot.
            slot.transform.SetParent(_FieldSlotParent);
            slot.transform.position = Position;
            _fieldSlotList.Add(slot);
            _currentXPosition += _BarManager._XJump;
        }
    }
}
