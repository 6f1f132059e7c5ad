/*
 * Handles what is hovered over or dropped onto a minion card. An energy card that passes the
 * minion's check is parented into the minion's addon at a growing x offset, pays off one owed
 * entry, uses up the turn's action, and is locked in place. A minion card dropped onto a
 * battlefield minion swaps places with it, provided both owe no energy, and the displaced one
 * loses its attached energy. Hovering shows the verdict ahead of the drop by tinting the
 * background green or red, and leaving restores the original colour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class _CardMinionInteraction: MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDropHandler
{
    private Color _cardMinionBackgroundOriginalColor;
    private Color _cardMinionBackgroundDenialColor = Color.red;
    private Color _cardMinionBackgroundApprovalColor = Color.green;

    /// <summary>
    /// Spacing between attached energy cards, taken from the scene's minion manager.
    /// </summary>
    public float _xJump;
    /// <summary>
    /// X offset for the next attached card; it grows by the spacing after each attach and is reset
    /// by the controller when energy is removed.
    /// </summary>
    public float _xJumpCurrent;

    private _CardMinionController _CardMinionController { get { return GetComponent<_CardMinionController>(); } }
    /// <summary>
    /// Looked up through the child named Background on every read.
    /// </summary>
    private Image _cardMinionBackground { get { return transform.Find("Background").GetComponent<Image>(); } }

    private void Start()
    {
        _xJump = FindObjectOfType<_CardMinionManager>()._CardEnergyXJumpPostion;
        _xJumpCurrent = _xJump;
        _cardMinionBackgroundOriginalColor = _cardMinionBackground.color;
        _cardMinionBackgroundDenialColor = Color.red;
        _cardMinionBackgroundApprovalColor = Color.green;
    }// End of method Start.

    public void OnDrop(PointerEventData eventData)
    {
        // With nothing being dragged there is nothing to attach, so only the tint is reset.
        if (eventData?.pointerDrag == null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }
        GameObject _cardDroppedOnMinion = eventData.pointerDrag;
        if (_cardDroppedOnMinion.CompareTag("_CardEnergy"))
        {
            _EEnergyType _energyTypeToTransfer = _cardDroppedOnMinion.transform.GetComponent<_CardEnergyController>()._CardEnergyType;
            if (!_CardMinionController.__CheckIfCardEnergyCanBeGivenToThisMinion(_energyTypeToTransfer))
            {
                _SetBackgroundToDenial();
                return;
            }
            Transform _minionAddon = this.transform.Find("Addon");
            // With spacing 10, the first card lands 10 units right of the addon, the second 20 and
            // the third 30.
            Vector3 _positionInMinionAddon = new Vector3(_minionAddon.position.x + _xJumpCurrent, _minionAddon.position.y, _minionAddon.position.z);
            _cardDroppedOnMinion.transform.SetParent(_minionAddon.transform);
            _cardDroppedOnMinion.transform.position = _positionInMinionAddon;
            _cardDroppedOnMinion.transform.localScale = new Vector3(1f, 1f, 1f);

            _CardMinionController._AddEnergyCard(_energyTypeToTransfer);
            _cardDroppedOnMinion.transform.GetComponent<Canvas>().overrideSorting = true;
            // Lowered by the current offset: 10 for the first card and 20 for the second with
            // spacing 10.
            _cardDroppedOnMinion.transform.GetComponent<Canvas>().sortingOrder -= (int)_xJumpCurrent;
            FindObjectOfType<_GameStateManager>()._ActionHasBeenDone();
            // With its animator and movement disabled, the card stays where it was placed and can
            // no longer be dragged away.
            _cardDroppedOnMinion.GetComponent<Animator>().enabled = false;

            _cardDroppedOnMinion.GetComponent<_CardEnergyMovement>().enabled = false;
            _xJumpCurrent += _xJump;
            _SetBackgroundToApproval();
        }
        // Not an else: a GameObject has a single tag, so at most one branch runs for a given card.
        if (_cardDroppedOnMinion.CompareTag("_CardMinion"))
        {
            if (!__CheckIfMinionCanBeTransferedToThisMinion(eventData)) { return; }
            Transform _thisParent = this.transform.parent;
            Transform _thatParent = _cardDroppedOnMinion.transform.parent;

            // Both parents are read before either move, so the two cards can trade holders without
            // losing track of where each came from.
            _cardDroppedOnMinion.transform.SetParent(_thisParent.transform);
            _cardDroppedOnMinion.transform.position = _thisParent.position;
            _cardDroppedOnMinion.transform.localScale = new Vector3(1f, 1f, 1f);

            this.transform.SetParent(_thatParent.transform);
            this.transform.position = _thatParent.position;
            this.transform.localScale = new Vector3(1f, 1f, 1f);

            _cardDroppedOnMinion.transform.GetComponent<_CardMinionController>()._CurrentField = _EField.Battlefield;
            _CardMinionController._CurrentField = _EField.Standfield;
            // The minion sent to the stand gives up its attached energy and owes its full base
            // requirement again.
            _CardMinionController._RemoveEnergyCard();
        }
    }// End of method OnDrop.

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData?.pointerDrag == null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }
        GameObject _cardDroppedOnMinion = eventData.pointerDrag;
        if (_cardDroppedOnMinion.CompareTag("_CardEnergy"))
        {
            _EEnergyType _energyTypeToTransfer = _cardDroppedOnMinion.transform.GetComponent<_CardEnergyController>()._CardEnergyType;
            // An energy card that is not acceptable falls through to the red tint at the end.
            if (_CardMinionController.__CheckIfCardEnergyCanBeGivenToThisMinion(_energyTypeToTransfer))
            {
                _SetBackgroundToApproval();
                return;
            }
        }
        if (_cardDroppedOnMinion.CompareTag("_CardMinion"))
        {
            // A failed check has already tinted red and shown the energy message, except when this
            // minion is not on the battlefield, where the tint is left as it was.
            if (!__CheckIfMinionCanBeTransferedToThisMinion(eventData)) return;
            _SetBackgroundToApproval();
            return;
        }
        _SetBackgroundToDenial();
    }// End of method OnPointerEnter.

    public bool __CheckIfMinionCanBeTransferedToThisMinion(PointerEventData eventData)
    {
        // Only a minion on the battlefield can be swapped out, and both it and the incoming minion
        // must owe no energy.
        if (this._CardMinionController._CurrentField != _EField.Battlefield) return false;
        if (!this._CardMinionController.__CanMinionAttackOrMoveBack())
        {
            FindObjectOfType<_InformactionController>()._NotEnoughEnergy();
            _SetBackgroundToDenial();
            return false;
        }
        if (!eventData.pointerDrag.transform.GetComponent<_CardMinionController>().__CanMinionAttackOrMoveBack())
        {
            FindObjectOfType<_InformactionController>()._NotEnoughEnergy();
            _SetBackgroundToDenial();
            return false;
        }
        return true;
    }// End of method __CheckIfMinionCanBeTransferedToThisMinion.

    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.visible = true;
        _SetBackgroundToOrg();
    }// End of method OnPointerExit.

    public void _SetBackgroundToOrg()
    {
        _cardMinionBackground.color = _cardMinionBackgroundOriginalColor;
    }// End of method _SetBackgroundToOrg.

    public void _SetBackgroundToApproval()
    {
        _cardMinionBackground.color = _cardMinionBackgroundApprovalColor;
    }// End of method _SetBackgroundToApproval.

    public void _SetBackgroundToDenial()
    {
        _cardMinionBackground.color = _cardMinionBackgroundDenialColor;
    }// End of method _SetBackgroundToDenial.
}// End of class _CardMinionInteraction.
