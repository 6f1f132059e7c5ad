/*
 * Lets the player discard one card per turn phase by dropping it here; the card is destroyed, and
 * the zone is tinted while a card hovers over it. In Start the zone registers with
 * _GameStateController, which then calls _UpdateGameStateStatus; the Draw and Place states reopen
 * the discard. _TextNumber shows the discards left, either 1 or 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _FieldDiscardController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDropHandler, _IGameStatusHandler
{
    /// <summary>
    /// True once a card has been discarded. It blocks further discards until the next Draw or Place
    /// state.
    /// </summary>
    public bool __cardDiscard;
    public TextMeshProUGUI _TextNumber;

    private Color _fieldDiscardBackgroundDenialColor = Color.red;
    private Color _fieldDiscardBackgroundApprovalColor = Color.green;
    private Color _fieldDiscardBackgroundOriginalColor;

    private Image _fieldDiscardBackground
    {
        get
        {
            return transform.Find("Background").transform.GetComponent<Image>();
        }
    }
    
    private void Start()
    {
        // Registration lets _GameStateController call _UpdateGameStateStatus on state changes.
        FindObjectOfType<_GameStateController>()._Attach(this);
        _fieldDiscardBackgroundOriginalColor = _fieldDiscardBackground.color;
    }

    #region Main logic.

    public void OnDrop(PointerEventData eventData)
    {
        if (eventData?.pointerDrag == null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        GameObject _droppedCard = eventData.pointerDrag;
        
        if (_droppedCard.CompareTag("_CardMinion"))
        {
            // A minion can be discarded only from the hand, and a minion with any other field
            // value is ignored.
            if (_droppedCard.transform.GetComponent<_CardMinionController>()._CurrentField != _EField.Hand) return;
            if (__cardDiscard) return;
            Destroy(_droppedCard.gameObject);
            _SetBackgroundToApproval();
            __cardDiscard = true;
            this._TextNumber.text = "0";
            return;
        }

        else if (_droppedCard.CompareTag("_CardEnergy"))
        {
            if (__cardDiscard) return;
            Destroy(_droppedCard.gameObject);
            _SetBackgroundToApproval();
            __cardDiscard = true;
            this._TextNumber.text = "0";
            return;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Cursor.visible = true;
        if (eventData?.pointerDrag == null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }
        
        GameObject _droppedCard = eventData.pointerDrag;
        
        if (_droppedCard.CompareTag("_CardMinion"))
        {
            // A minion outside the hand leaves the colour unchanged rather than showing red.
            if (_droppedCard.transform.GetComponent<_CardMinionController>()._CurrentField != _EField.Hand) return;
            if (__cardDiscard)
            {
                _SetBackgroundToDenial();
                return;
            }
        
            _SetBackgroundToApproval();
            return;
        }
        
        else if (_droppedCard.CompareTag("_CardEnergy"))
        {
            if (__cardDiscard)
            {
                _SetBackgroundToDenial();
                return;
            }
        
            _SetBackgroundToApproval();
            return;
        }
    }
    #endregion
    #region Function Helpers.

    /// <summary>
    /// Leaving restores the original colour.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.visible = true;
        _SetBackgroundToOrg();
    }

    public void _SetBackgroundToOrg()
    {
        _fieldDiscardBackground.color = _fieldDiscardBackgroundOriginalColor;
    }

    public void _SetBackgroundToApproval()
    {
        _fieldDiscardBackground.color = _fieldDiscardBackgroundApprovalColor;
    }

    public void _SetBackgroundToDenial()
    {
        _fieldDiscardBackground.color = _fieldDiscardBackgroundDenialColor;
    }
    
    #endregion

    public void _UpdateGameStateStatus(_EGameState gameCurrentState)
    {
        // Both states restore the single discard and set the counter back to 1. Other states leave
        // both as they are.
        if (gameCurrentState == _EGameState.Draw ||
            gameCurrentState == _EGameState.Place)
        {
            __cardDiscard = false;
            this._TextNumber.text = "1";
        }
    }
}
