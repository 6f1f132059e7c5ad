/*
 * Acts as a drop target for a stand field that holds a single card. While a minion card is dragged
 * over it, the background turns green if the card may be placed and red if not. A drop moves the
 * card under the "Addon" child, marks it Standfield and records the turn's action with the game
 * state manager. Enter and drop run the same checks in the same order, so the tint matches what a
 * drop will do, and exit restores the original colour.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class _FieldStandController : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Looks the "Background" child up on every access; if it is renamed, Find returns null and the
    /// access throws.
    /// </summary>
    private Image _fieldStandBackground => transform.Find("Background").transform.GetComponent<Image>();
    private Color _fieldStandBackgroundOriginalColor;
    private Color _fieldStandBackgroundDenialColor = Color.red;
    private Color _fieldStandBackgroundApprovalColor = Color.green;

    private void Start()
    {
        // Captured once, so every later reset returns to the colour set in the scene.
        _fieldStandBackgroundOriginalColor = _fieldStandBackground.color;
        _fieldStandBackgroundDenialColor = Color.red;
        _fieldStandBackgroundApprovalColor = Color.green;
    }
    public void OnDrop(PointerEventData eventData)
    {
        // The null-conditional also covers a null eventData; a drop with nothing dragged restores
        // the cursor and colour.
        if (eventData?.pointerDrag is null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        var dropedItem = eventData.pointerDrag;
        if (dropedItem.CompareTag("_CardMinion"))
        {

            // The stand holds one card, free only while Addon has no children.
            if (!__IsThereFieldHandSlotFree())
            {
                _SetBackgroundToDenial();
                return;
            }

            if (FindObjectOfType<_GameStateManager>().__ActionDone())
            {
                _SetBackgroundToDenial();
                return;
            }

            // A card already on the battlefield is ignored without changing the tint.
            if (dropedItem.GetComponent<_CardMinionController>()._CurrentField == _EField.Battlefield)
            {
                return;//jezeli przeciagnie z battlefielda
            }

            //przeniesienie karty na 
            var newParent = transform.Find("Addon");
            // SetParent keeps world position by default, so setting the position first still
            // leaves the card on Addon.
            dropedItem.transform.position = newParent.transform.position;
            dropedItem.transform.SetParent(newParent.transform);
            // Lets the card's own canvas sort order draw it on top, the reverse of the hand bar,
            // which turns this off.
            dropedItem.GetComponent<Canvas>().overrideSorting = true;
            dropedItem.GetComponent<_CardMinionController>()._CurrentField = _EField.Standfield;

            // Once the action is recorded, the check at the line after the free-slot test refuses
            // further drops.
            FindObjectOfType<_GameStateManager>()._ActionHasBeenDone();

            _SetBackgroundToApproval();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData?.pointerDrag is null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        if (!eventData.pointerDrag.CompareTag("_CardMinion"))
        {
            return;
        }

        if (!__IsThereFieldHandSlotFree())
        {
            _SetBackgroundToDenial();
            return;
        }

        if (FindObjectOfType<_GameStateManager>().__ActionDone())
        {
            _SetBackgroundToDenial();
            return;
        }

        if (eventData.pointerDrag.GetComponent<_CardMinionController>()._CurrentField == _EField.Battlefield)
        {
            return;//jezeli przeciagnie z battlefielda
        }

        _SetBackgroundToApproval();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.visible = true;
        _SetBackgroundToOrg();
    }

    public Transform _GetFieldHandSlotAddonReference() => transform.Find("Addon").transform;

    public bool __IsThereFieldHandSlotFree()
    {
        // A child count of 0 gives true and any child gives false, which caps the stand at one
        // card.
        if (_getChildNumber() < 1)
        {
            return true;
        }

        return false;
    }

    private int _getChildNumber()
    {
        return transform.Find("Addon").childCount;
    }

    public void _SetBackgroundToOrg()
    {
        _fieldStandBackground.color = _fieldStandBackgroundOriginalColor;
    }

    public void _SetBackgroundToApproval()
    {
        _fieldStandBackground.color = _fieldStandBackgroundApprovalColor;
    }

    public void _SetBackgroundToDenial()
    {
        _fieldStandBackground.color = _fieldStandBackgroundDenialColor;
    }
}
