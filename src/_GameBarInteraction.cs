/*
 * Acts as a drop target for the hand bar. In Start it registers with the game state controller and
 * then caches each state it is sent. A minion card can return to the hand only when it comes from
 * a field that is neither hand nor battlefield, in the Place state, with an action left and with
 * some hand slot empty. A drop puts the card in the first free slot found by the bar controller,
 * marks it Hand, calls the card's energy removal and records the action. Enter runs the same check
 * to tint green.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _GameBarInteraction : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler, _IGameStatusHandler
{
    private _EGameState _gameCurrentState;
    private Image _gameBarBackground => transform.Find("Panel").transform.GetComponent<Image>();

    private Color _gameBarBackgroundOriginalColor;
    private Color _gameBarBackgroundDenialColor = Color.red;
    private Color _gameBarBackgroundApprovalColor = Color.green;
    public _GameBarController _GameBarController => transform.GetComponent<_GameBarController>();
    public _InformactionController _InformactionController => FindObjectOfType<_InformactionController>();

    private void Start()
    {
        // Until the first update arrives, _gameCurrentState holds the enum's zero value.
        FindObjectOfType<_GameStateController>()._Attach(this);
        _gameBarBackgroundOriginalColor = _gameBarBackground.color;
        _gameBarBackgroundDenialColor = Color.red;
        _gameBarBackgroundApprovalColor = Color.green;
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (eventData?.pointerDrag is null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        if (!__checkIfCardCanBeTransportHere(eventData))
        {
            return;
        }

        // Not null here, since the check already found a free slot by walking the same slot list
        // in the same order.
        var newParent = _GameBarController._GetNextFreeFieldPileFree();

        var dropedItem = eventData.pointerDrag;
        // Parent first, then position: the world position is set explicitly afterwards, so the
        // card lands on the slot.
        dropedItem.transform.SetParent(newParent);
        dropedItem.transform.position = newParent.position;
        var ctrl = dropedItem.GetComponent<_CardMinionController>();
        ctrl._CurrentField = _EField.Hand;
        ctrl._RemoveEnergyCard();
        ctrl.GetComponent<Canvas>().overrideSorting = false;//pozwala na przestawienie kart, jezeli znajduja sie na hand

        FindObjectOfType<_GameStateManager>()._ActionHasBeenDone();
    }
    /// <summary>
    /// Sprawdza czy karta moze ponownie zajac swoje miejsce na pasku
    /// </summary>
    /// <param name="eventData">referencja do eventu</param>
    /// <returns>czy mozna ustowic karte na pasek</returns>
    private bool __checkIfCardCanBeTransportHere(PointerEventData eventData)
    {
        //jezeli obiekt, to ni karta
        if (!eventData.pointerDrag.CompareTag("_CardMinion"))
        {
            // The first three refusals return without tinting, so the colour stays as it was.
            return false;
        }

        //jezeli przenoszona karta jest karta z ręki
        if (eventData.pointerDrag.GetComponent<_CardMinionController>()._CurrentField == _EField.Hand)
        {
            return false;
        }

        //jezeli karta jest juz zagrana
        if (eventData.pointerDrag.GetComponent<_CardMinionController>()._CurrentField == _EField.Battlefield)
        {
            return false;
        }

        //jezeli nie mozna wykonac ruchu zmiany miejsca
        if (_gameCurrentState != _EGameState.Place)
        {
            // From this check onward a refusal turns the bar red.
            _SetBackgroundToDenial();
            return false;
        }

        //jezeli wszystkie akcje wykonane
        if (FindObjectOfType<_GameStateManager>().__ActionDone())
        {
            // The check also runs on pointer enter, so this message shows while merely hovering.
            _InformactionController._ShowText("No action point!");
            _SetBackgroundToDenial();
            return false;
        }

        //sprawdz czy miejsce zwolnilo sie
        if (!_GameBarController.__CheckIsAnyFieldPileFree())
        {
            _InformactionController._ShowText("No room!");
            _SetBackgroundToDenial();
            return false;
        }

        return true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData?.pointerDrag is null)
        {
            Cursor.visible = true;
            _SetBackgroundToOrg();
            return;
        }

        if (!__checkIfCardCanBeTransportHere(eventData))
        {
            return;
        }

        _SetBackgroundToApproval();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.visible = true;
        _SetBackgroundToOrg();
    }

    /// <summary>
    /// Receives each state pushed after the registration in Start.
    /// </summary>
    public void _UpdateGameStateStatus(_EGameState gameCurrentState)
    {
        _gameCurrentState = gameCurrentState;
    }

    public void _SetBackgroundToOrg()
    {
        _gameBarBackground.color = _gameBarBackgroundOriginalColor;
    }

    public void _SetBackgroundToApproval()
    {
        _gameBarBackground.color = _gameBarBackgroundApprovalColor;
    }

    public void _SetBackgroundToDenial()
    {
        _gameBarBackground.color = _gameBarBackgroundDenialColor;
    }

}
