/*
 * Holds one minion card's live state: a private copy of randomly chosen stats, the energy it still
 * owes, its current field, and the labels and icons that show them. At start it rolls up to three
 * energy requirements, filling both the owed list and the base list. The interaction handler
 * consumes owed entries as energy cards are dropped on it, and a minion may attack or be swapped
 * only once it owes nothing. When damage takes its life to zero, the first occupied stand minion
 * is promoted to the battlefield, and the game is lost if none is left or the graveyard already
 * held a card.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class _CardMinionController : MonoBehaviour
{
    [Header("Card data.")]
    public _CardMinionScriptable _CardData;

    [Header("Animator reference.")]
    public Animator _MinionAnimator;

    [Header("Card stats.")]
    public TextMeshProUGUI _LifeValue;
    public TextMeshProUGUI _AttackValue;

    [Header("Card energy placement.")]
    public Image _Energy1;
    public Image _Energy2;
    public Image _Energy3;

    [Header("Card audio reference.")]
    public AudioSource _AudioSource;

    /// <summary>
    /// Energy types still owed; entries are removed one at a time as matching energy cards are
    /// attached.
    /// </summary>
    public List<_EEnergyType> _EnergyTypeList = new List<_EEnergyType>();
    /// <summary>
    /// The full requirement rolled at start, used to refill the owed list when attached energy is
    /// removed.
    /// </summary>
    public List<_EEnergyType> _BaseEnergyTypeList = new List<_EEnergyType>();
    public _EField _CurrentField;
    /// <summary>
    /// Searches the scene on every read.
    /// </summary>
    public GameManager _GameManager { get { return FindObjectOfType<GameManager>(); } }

    private void Awake()
    {
        // Instantiate copies the asset, so life lost in combat changes only this card's copy and
        // not the shared data.
        _CardData = Instantiate(_GameManager._GetRandomCardMinionScriptableData());
        _MinionAnimator.runtimeAnimatorController = _CardData._Anim;
    }

    private void Start()
    {
        _AudioSource.clip = _CardData._Clip;
        _AudioSource?.Play();

        // Every slot starts hidden; the roll below shows only the slots it fills.
        _Energy1.color = Color.clear;
        _Energy2.color = Color.clear;
        _Energy3.color = Color.clear;

        _LifeValue.text = _CardData._Life.ToString();
        _AttackValue.text = _CardData._Attack.ToString();

        _randomAndSetEnergySmallSprite();
    }// End of method Start.

    public void _InjectDataStat(_CardMinionScriptable cardDataStats)
    {
        // Both lists are emptied here, but the requirement and its icons are rolled only in Start.
        // A call made before Start therefore gets a fresh roll for the injected stats, while one
        // made after leaves the minion owing nothing.
        _CardData = Instantiate(cardDataStats);
        _MinionAnimator.runtimeAnimatorController = cardDataStats._Anim;
        _EnergyTypeList.Clear();
        _BaseEnergyTypeList.Clear();
        _Energy1.color = Color.clear;
        _Energy2.color = Color.clear;
        _Energy3.color = Color.clear;
        _LifeValue.text = cardDataStats._Life.ToString();
        _AttackValue.text = cardDataStats._Attack.ToString();
    }// End of method _InjectDataStat.

    public int _GetMinionAttackPoints()
    {
        return _CardData._Attack; 
    }// End of method _GetMinionAttackPoints.

    /// <summary>
    /// Example: life 5 hit for 7 drops to -2, which takes the knockout path; that path writes 0 to
    /// the label instead of the negative value.
    /// </summary>
    public void _GiveDamageToThisMinion(int AttackAmount)
    {
        _CardData._Life -= AttackAmount;
        if (_CardData._Life <= 0)
        {
            _SwitchMinionWhenOneKnockedOut();
        }
        else
        {
            _LifeValue.text = _CardData._Life.ToString();
        }
    }// End of method _GiveDamageToThisMinion.

    public void _SwitchMinionWhenOneKnockedOut()
    {
        TextMeshProUGUI graveInfo = FindObjectOfType<_FieldGraveController>().transform.Find("Info").GetComponent<TextMeshProUGUI>();
        _FieldStandController[] _allStandFieldsInScene = FindObjectsOfType<_FieldStandController>();
        // Any card already in the grave addon counts as full, so a knocked-out minion is parented
        // there only while it is empty.
        bool _isGraveyardFull = FindObjectOfType<_FieldGraveController>().transform.Find("Addon").childCount >= 1;

        // The player counts as alive when at least one stand field has its hand slot occupied.
        bool _isPlayerAlive = false;
        foreach (_FieldStandController _fieldStandController in _allStandFieldsInScene)
        {
            if (!_fieldStandController.__IsThereFieldHandSlotFree())
            {
                _isPlayerAlive = true;
                break;
            }
        }

        // Only the first occupied stand field is used: its minion is moved onto the battle field's
        // addon and marked as on the battlefield.
        if (_isPlayerAlive && !_isGraveyardFull)
        {
            foreach (_FieldStandController _fieldStandController in _allStandFieldsInScene)
            {
                if (!_fieldStandController.__IsThereFieldHandSlotFree())
                {
                    _CardMinionController _controller = _fieldStandController._GetFieldHandSlotAddonReference().transform.GetComponentInChildren<_CardMinionController>();
                    Transform _slotAddon = FindObjectOfType<_FieldBattleController>().transform.Find("Addon");
                    _controller.transform.position = _slotAddon.transform.position;
                    _controller.transform.SetParent(_slotAddon.transform);
                    _controller._CurrentField = _EField.Battlefield;

                    _controller._PlayMinionVoice();

                    break;
                }
            }
        }

        Camera.main.transform.GetComponent<Animator>().SetTrigger("CameraShake");
        Transform _graveAddon = FindObjectOfType<_FieldGraveController>().transform.Find("Addon");
        // Each card already in the grave shifts the spot 40 units left; since the move below only
        // happens when the addon is empty, the offset is 0 whenever it is used.
        Vector3 _newPosition = new Vector3(_graveAddon.position.x - (40 * _graveAddon.childCount), _graveAddon.position.y, _graveAddon.position.z);
        if (_isPlayerAlive && !_isGraveyardFull)
        {
            transform.position = _newPosition;
            transform.SetParent(_graveAddon);
            transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        // Disabling these turns off the dead card's drag and drop handling, and this runs whether
        // or not the card was moved to the grave.
        GetComponent<_CardMinionInteraction>().enabled = false;
        GetComponent<_CardMinionMovement>().enabled = false;
        _CurrentField = _EField.Graveyard;
        transform.Find("Background").GetComponent<Image>().color = Color.gray;

        GetComponent<Canvas>().overrideSorting = false;
        // Adds the grave's child count, read after the reparent, so a card moved into an empty
        // grave gains 1.
        GetComponent<Canvas>().sortingOrder += _graveAddon.childCount;

        _LifeValue.text = "0";

        // This destroys the attached energy cards and makes the owed list the base requirement
        // again.
        _RemoveEnergyCard();
        GetComponent<Animator>().enabled = false;
        transform.Find("Portrait").transform.GetComponent<Animator>().enabled = false;

        transform.Find("Portrait").transform.GetComponent<Image>().color = Color.gray;
        transform.Find("EnergySprite").transform.gameObject.SetActive(false);

        // A time scale of zero halts FixedUpdate and all time-scaled motion while the lose panel
        // shows.
        if (!_isPlayerAlive || _isGraveyardFull)
        {
            Time.timeScale = 0;
            FindObjectOfType<_CardSoundManager>()._LosePanelActive();
        }
        else
        {
            graveInfo.gameObject.SetActive(true);
        }
    }// End of method _SwitchMinionWhenOneKnockedOut.

    public void _PlayMinionVoice()
    {
        _AudioSource?.Play();
    }// End of method _PlayMinionVoice.

    /// <summary>
    /// The loop returns on its first element, so this is true only when the owed list is empty.
    /// </summary>
    public bool __CanMinionAttackOrMoveBack()
    {
        foreach (_EEnergyType _cardEnergy in _EnergyTypeList)
        {
            return false;
        }
        return true;
    }// End of method __CanMinionAttackOrMoveBack.

    public void _RemoveEnergyCard()
    {
        // Destroy takes effect at the end of the frame, so these cards still exist for the rest of
        // this call.
        _CardEnergyController[] _allCardsEnergyInAddon = transform.Find("Addon").GetComponentsInChildren<_CardEnergyController>();
        foreach (var _cardEnergy in _allCardsEnergyInAddon)
        {
            Destroy(_cardEnergy.gameObject);
        }
        _CardMinionInteraction _xJumpController = GetComponent<_CardMinionInteraction>();
        // Resetting the offset makes the next attached energy card start again at the first slot
        // position.
        _xJumpController._xJump = FindObjectOfType<_CardMinionManager>()._CardEnergyXJumpPostion;
        _xJumpController._xJumpCurrent = _xJumpController._xJump;
        // The card owes its whole base requirement again, not that on top of what it still owed.
        _EnergyTypeList.Clear();
        foreach (var _cardEnergy in _BaseEnergyTypeList)
        {
            _EnergyTypeList.Add(_cardEnergy);
        }
    }// End of method _RemoveEnergyCard.

    public void _AddEnergyCard(_EEnergyType dataEnergyType)
    {
        // Removes only the first match: owed [Red, Red, Blue] given Red becomes [Red, Blue].
        // Breaking right after the removal matters, because continuing a foreach over a changed
        // List throws.
        foreach (_EEnergyType _cardEnergy in _EnergyTypeList)
        {
            if (_cardEnergy == dataEnergyType)
            {
                _EnergyTypeList.Remove(_cardEnergy);
                break;
            }
        }
    }// End ofmethod _AddEnergyCard.

    public bool __CheckIfCardEnergyCanBeGivenToThisMinion(_EEnergyType energyType)
    {
        // A minion refuses energy if an action has already been taken, per the game state manager,
        // or if it is still in hand; otherwise the type must still be owed.
        if (FindObjectOfType<_GameStateManager>().__ActionDone()) return false;
        if (this._CurrentField == _EField.Hand) return false;
        foreach (_EEnergyType _cardEnergy in _EnergyTypeList)
        {
            if (_cardEnergy == energyType)
            {
                return true;
            }
        }
        return false;
    }// End of method __CheckIfCardEnergyCanBeGivenToThisMinion.

    private void _randomAndSetEnergySmallSprite()
    {
        // A single requirement uses the middle slot, two use the first two, and three use all; any
        // other count shows nothing and leaves both lists empty.
        switch (_CardData._EnergyNeeded)
        {
            case 0:
                return;
            case 1:
                _Energy2.color = Color.white;
                // Each call appends the rolled type to both lists, so after Start the owed list
                // holds one entry per icon shown.
                _Energy2.sprite = _randomEnergySprite();
                return;
            case 2:
                _Energy1.color = Color.white;
                _Energy1.sprite = _randomEnergySprite();
                _Energy2.color = Color.white;
                _Energy2.sprite = _randomEnergySprite();
                return;
            case 3:
                _Energy1.color = Color.white;
                _Energy1.sprite = _randomEnergySprite();
                _Energy2.color = Color.white;
                _Energy2.sprite = _randomEnergySprite();
                _Energy3.color = Color.white;
                _Energy3.sprite = _randomEnergySprite();
                return;
            default:
                return;
        }
    }// End of method _randomAndSetEnergySmallSprite.

    private Sprite _randomEnergySprite()
    {
        // The upper bound of the integer overload is exclusive, giving 0, 1 or 2 with equal
        // chance, so the null branch is not reached.
        int randNumber = Random.Range(0, 3);
        if (randNumber == 0)
        {
            _EnergyTypeList.Add(_EEnergyType.Red);
            _BaseEnergyTypeList.Add(_EEnergyType.Red);
            return _GameManager._EnergyRedSmallMinion;
        }
        else if (randNumber == 1)
        {
            _EnergyTypeList.Add(_EEnergyType.Green);
            _BaseEnergyTypeList.Add(_EEnergyType.Green);
            return _GameManager._EnergyGreeSmallMinion;
        }
        else if (randNumber == 2)
        {
            _EnergyTypeList.Add(_EEnergyType.Blue);
            _BaseEnergyTypeList.Add(_EEnergyType.Blue);
            return _GameManager._EnergyBlueSmallMinion;
        }
        else return null;
    }// End of method _randomEnergySprite.
}// End of class _CardMinionController.
