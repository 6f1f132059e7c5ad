/*
 * Drives the enemy's single minion card. It picks the card data, shows life and attack on the
 * card, rolls the energy colours the minion needs, and pays one of them per call to _AddEnergyCard
 * until none remain. When the card is spawned through _EnemyFieldController._GetMinion, Awake
 * first loads random data, then _InjectDataStat replaces it and clears the energy lists, and Start
 * runs after both, so the energy roll uses the injected data. Damage lowers the cloned life, and
 * the card is destroyed once life is at or below zero.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class _EnemyCardMinionController : MonoBehaviour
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
    /// <summary>
    /// Queue of energy still owed. _AddEnergyCard removes one entry per call, and the minion may
    /// attack only once this list is empty.
    /// </summary>
    public List<_EEnergyType> _EnergyTypeList = new List<_EEnergyType>();
    /// <summary>
    /// Holds the same colours in roll order, but _AddEnergyCard never drains it.
    /// </summary>
    public List<_EEnergyType> _BaseEnergyTypeList = new List<_EEnergyType>();

    [Header("Card audio reference.")]
    public AudioSource _AudioSource;
    
    /// <summary>
    /// Each access searches the scene again, because nothing is cached.
    /// </summary>
    public _EnemyGameManager _EnemyGameManager => FindObjectOfType<_EnemyGameManager>();
    public GameManager _GameManager => FindObjectOfType<GameManager>();
    public _CardEnergyManager _CardEnergyManager => FindObjectOfType<_CardEnergyManager>();
    
    /// <summary>
    /// Horizontal spacing between placed energy cards, read from _CardMinionManager in Start.
    /// </summary>
    public float _xJump;
    /// <summary>
    /// Offset for the next placed energy card. It starts at one _xJump to the right of the Addon
    /// anchor and grows by _xJump after each placement.
    /// </summary>
    public float _xJumpCurrent;

    private void OnGUI()
    {
    }

    // Init first
    void Awake()
    {
        // Instantiate clones the scriptable asset, so damage written to _Life does not change the
        // shared data.
        _CardData = Instantiate(_EnemyGameManager._GetRandomCardMinionScriptableData());
        _MinionAnimator.runtimeAnimatorController = _CardData._Anim;
        _AudioSource.volume = 0.5f;
    }
    
    // Init last
    void Start()
    {
        _xJump = FindObjectOfType<_CardMinionManager>()._CardEnergyXJumpPostion;
        _xJumpCurrent = _xJump;
        _AudioSource.clip = _CardData?._Clip;
        _AudioSource?.Play();
        // All slots start hidden, and _randomAndSetEnergySmallSprite shows only as many as
        // _EnergyNeeded requires.
        _Energy1.color = Color.clear;
        _Energy2.color = Color.clear;
        _Energy3.color = Color.clear;
        _LifeValue.text = _CardData._Life.ToString();
        _AttackValue.text = _CardData._Attack.ToString();
        _randomAndSetEnergySmallSprite();
    }
    
    // Instantiating by others...
    public void _InjectDataStat(_CardMinionScriptable cardDataStats)
    {
        _CardData = Instantiate(cardDataStats);
        _MinionAnimator.runtimeAnimatorController = cardDataStats._Anim;
        // Clearing the lists and hiding the slots resets the card. Start does the energy roll
        // itself, so a card injected before Start gets its colours from the new data.
        _EnergyTypeList.Clear();
        _BaseEnergyTypeList.Clear();
        _Energy1.color = Color.clear;
        _Energy2.color = Color.clear;
        _Energy3.color = Color.clear;
        _LifeValue.text = cardDataStats._Life.ToString();
        _AttackValue.text = cardDataStats._Attack.ToString();
    }
    
    public void _PlayVoice()
    {
        _AudioSource?.Play();
    }

    /// <summary>
    /// Returns true only when _EnergyTypeList is empty, because the loop returns false on its first
    /// element, if there is one.
    /// </summary>
    public bool __CanMinionAttackOrMoveBack()
    {
        foreach (_EEnergyType _ in _EnergyTypeList)
        {
            return false;
        }
        return true;
    }

    public void _AddDamage(int damageValue)
    {
        // Example: life 5 and damage 7 leave -2, which is written to the text just before the card
        // is destroyed.
        _CardData._Life -= damageValue;
        _LifeValue.text = _CardData._Life.ToString();

        #region Victory?
        // Any life at or below zero counts as the enemy minion's defeat and opens the win panel.
        if (_CardData._Life <= 0)
        {
            FindObjectOfType<_CardSoundManager>()._WinPanelActive();
            Destroy(this.gameObject);
        }
        #endregion
    }
    
    public void _AddEnergyCard()
    {
        foreach (_EEnergyType _cardEnergy in _EnergyTypeList)
        {
            GameObject _energyMinionPrefab = FindObjectOfType<_FieldDrawManager>()._CardEnergyPrefab;
            Transform _fieldMinionAddonParentReference = transform.Find("Addon");
            GameObject _energyMinionClone = Instantiate(_energyMinionPrefab, _fieldMinionAddonParentReference.transform.position, Quaternion.identity);
            // Example with _xJump 20: the first energy goes 20 units right of Addon with its
            // sorting order lowered by 20, and the second goes 40 right, lowered by 40. Each later
            // card therefore draws beneath the earlier ones.
            Vector3 _fieldMinionAddonParentReferencePosition = new Vector3(_fieldMinionAddonParentReference.position.x + _xJumpCurrent, _fieldMinionAddonParentReference.position.y, _fieldMinionAddonParentReference.position.z);
            _energyMinionClone.transform.SetParent(_fieldMinionAddonParentReference.transform);
            _energyMinionClone.transform.position = _fieldMinionAddonParentReferencePosition;
            _energyMinionClone.transform.localScale = new Vector3(1, 1, 1);
            _energyMinionClone.transform.GetComponent<Canvas>().overrideSorting = true;
            _energyMinionClone.transform.GetComponent<Canvas>().sortingOrder = 
                _energyMinionClone.transform.GetComponent<Canvas>().sortingOrder - (int)_xJumpCurrent;
            // The placed clone is only a display, so its Animator, _CardEnergyMovement and
            // _CardEnergyController are switched off to keep it fixed where it was placed.
            _energyMinionClone.GetComponent<Animator>().enabled = false;
            _energyMinionClone.GetComponent<_CardEnergyMovement>().enabled = false;
            _energyMinionClone.GetComponent<_CardEnergyController>().enabled = false;
            _xJumpCurrent += _xJump;
            Image _cardEnergyMinionImage = _energyMinionClone.transform.Find("Portrait").transform.GetComponent<Image>();
            Image _cardEnergyMinionSmallImage = _energyMinionClone.transform.Find("SmallPortait").transform.GetComponent<Image>();

            switch (_cardEnergy)
            {
                // An energy type not listed below keeps the prefab's own sprites.
                default: break;
                
                case _EEnergyType.Red:
                    _cardEnergyMinionImage.sprite = _CardEnergyManager._EnergyRedSpriteBig;
                    _cardEnergyMinionSmallImage.sprite = _CardEnergyManager._EnergyRedSpriteSmall;
                    break;
                
                case _EEnergyType.Green:
                    _cardEnergyMinionImage.sprite = _CardEnergyManager._EnergyGreenSpriteBig;
                    _cardEnergyMinionSmallImage.sprite = _CardEnergyManager._EnergyGreenSpriteSmall;
                    break;
                
                case _EEnergyType.Blue:
                    _cardEnergyMinionImage.sprite = _CardEnergyManager._EnergyBlueSpriteBig;
                    _cardEnergyMinionSmallImage.sprite = _CardEnergyManager._EnergyBlueSpriteSmall;
                    break;
            }

            // Only the first queued energy is handled per call. Returning right after Remove also
            // stops the foreach from moving on over a list it has just changed.
            _EnergyTypeList.Remove(_cardEnergy);
            return;
        }
    }
    
    // -------------------- private  --------------------------
    private void _randomAndSetEnergySmallSprite()
    {
        // _EnergyNeeded 1 uses the middle slot, 2 uses the first two and 3 uses all three. Any
        // other value leaves every slot hidden and both lists empty, so the minion can attack at
        // once.
        switch (_CardData._EnergyNeeded)
        {
            default: break;
                
            case 1:
                _Energy2.color = Color.white;
                _Energy2.sprite = _randomEnergySprite();
                break;
            
            case 2:
                _Energy1.color = Color.white;
                _Energy1.sprite = _randomEnergySprite();
                _Energy2.color = Color.white;
                _Energy2.sprite = _randomEnergySprite();
                break;
            
            case 3:
                _Energy1.color = Color.white;
                _Energy1.sprite = _randomEnergySprite();
                _Energy2.color = Color.white;
                _Energy2.sprite = _randomEnergySprite();
                _Energy3.color = Color.white;
                _Energy3.sprite = _randomEnergySprite();
                break;
        }
    }
    
    private Sprite _randomEnergySprite()
    {
        // Integer Random.Range excludes its upper bound, so r is 0, 1 or 2, one colour each with
        // equal chance. The pick is appended to both lists before its sprite is returned.
        int r = Random.Range(0, 3);
        if (r == 0)
        {
            _EnergyTypeList.Add(_EEnergyType.Red);
            _BaseEnergyTypeList.Add(_EEnergyType.Red);
            return _GameManager._EnergyRedSmallMinion;
        }

        if (r == 1)
        {
            _EnergyTypeList.Add(_EEnergyType.Green);
            _BaseEnergyTypeList.Add(_EEnergyType.Green);
            return _GameManager._EnergyGreeSmallMinion;
        }

        if (r == 2)
        {
            _EnergyTypeList.Add(_EEnergyType.Blue);
            _BaseEnergyTypeList.Add(_EEnergyType.Blue);
            return _GameManager._EnergyBlueSmallMinion;
        }

        return null;
    }
}
