/*
 * Lets the player drop a minion card onto the battlefield slot, tinting the slot green or red
 * while a card is dragged over it. A drop is accepted only when the dragged object is tagged as a
 * minion, the Addon anchor has no child, and _GameStateManager reports no action taken yet. The
 * card is then reparented to Addon, its field is set, and the turn action is recorded.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class _FieldBattleInteraction : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDropHandler
{
    #region Editor stuff.

    private Color _fieldBattleBackgroundDenialColor = Color.red;
    private Color _fieldBattleBackgroundApprovalColor = Color.green;
    private Color _fieldBattleBackgroundOriginalColor;

    /// <summary>
    /// Looks up the Background image on every access instead of caching it.
    /// </summary>
    private Image _fieldBattleBackground
    {
        get
        {
            return transform.Find("Background").transform.GetComponent<Image>();
        }
    }
    
    private void Start()
    {
        // Captured once so the hover tint can be undone later.
        _fieldBattleBackgroundOriginalColor = _fieldBattleBackground.color;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Is there a minion to play action "place a minion" ?
        if (eventData?.pointerDrag == null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        // Is there a "placement minion" operation?
        if (!eventData.pointerDrag.CompareTag("_CardMinion"))
        {
            return;
        }
        
        // Is there any free slot?
        if (!__IsThereFieldHandSlotFree())
        {
            _SetBackgroundToDenial();
            return;
        }

        // Is the player playing the right turn action?
        if (FindObjectOfType<_GameStateManager>().__ActionDone())
        {
            _SetBackgroundToDenial();
            return;
        }
        
        _SetBackgroundToApproval();
    }

    #endregion
    #region Main logic.

    public void OnDrop(PointerEventData eventData)
    {
        // Is there a minion to play action "place a minion" ?
        if (eventData?.pointerDrag == null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        GameObject _minionGameObject = eventData.pointerDrag;

        // Is there a "placement minion" operation?
        if (!_minionGameObject.CompareTag("_CardMinion"))
        {
            return;
        }
        
        // Is there any free slot?
        if (!__IsThereFieldHandSlotFree())
        {
            _SetBackgroundToDenial();
            return;
        }
        
        // Is the player playing the right turn action?
        if (FindObjectOfType<_GameStateManager>().__ActionDone())
        {
            _SetBackgroundToDenial();
            return;
        }
        
        Transform fieldHandSlotReference = _GetFieldHandSlotAddonReference();
        _minionGameObject.transform.position = fieldHandSlotReference.transform.position;
        // SetParent keeps the world position set just above, so the card lands exactly on the
        // anchor.
        _minionGameObject.transform.SetParent(fieldHandSlotReference.transform);
    
        // VFX - Camera shake.
        Camera.main.transform.GetComponent<Animator>().SetTrigger("CameraShake");
        _CardMinionController _cardMinionController = _minionGameObject.GetComponent<_CardMinionController>();
        _cardMinionController._CurrentField = _EField.Battlefield;
        _cardMinionController._PlayMinionVoice();
        // Recording the action makes any later drop this turn fail the __ActionDone check.
        FindObjectOfType<_GameStateManager>()._ActionHasBeenDone();

        // The slot stays green after a successful drop. The next hover shows red because Addon is
        // now occupied.
        _SetBackgroundToApproval();
    }

    #endregion
    #region Function Helpers.

    /// <summary>
    /// Leaving the slot restores the captured colour and shows the cursor.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.visible = true;
        _SetBackgroundToOrg();
    }
    
    public Transform _GetFieldHandSlotAddonReference()
    {
        return transform.Find("Addon").transform;
    }

    /// <summary>
    /// The slot holds one minion, so it is free only while Addon has no children.
    /// </summary>
    public bool __IsThereFieldHandSlotFree()
    {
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
        _fieldBattleBackground.color = _fieldBattleBackgroundOriginalColor;
    }

    public void _SetBackgroundToApproval()
    {
        _fieldBattleBackground.color = _fieldBattleBackgroundApprovalColor;
    }

    public void _SetBackgroundToDenial()
    {
        _fieldBattleBackground.color = _fieldBattleBackgroundDenialColor;
    }

    #endregion
}
