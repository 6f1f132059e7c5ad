/*
 * Deals cards into the hand piles found through _GameBarController and animates each card from the
 * draw field to its pile. A turn draw starts one coroutine per free pile; each coroutine picks a
 * minion or an energy card, parents it to the next free pile, then glides it there. The three
 * minion getters sample the player's card table for a given energy cost and spawn the card here
 * with no field set, so each caller decides where the card belongs.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _FieldDrawController : MonoBehaviour
{
    public _GameBarController _GameBarController => FindObjectOfType<_GameBarController>();

    public _FieldDrawManager _FieldDrawManager => FindObjectOfType<_FieldDrawManager>();

    private Color _fieldDrawBackgroundDenialColor = Color.red;
    private Color _fieldDrawBackgroundApprovalColor = Color.green;
    private Color _fieldDrawBackgroundOriginalColor;
    
    private Image _fieldDrawBackground
    {
        get
        {
            return transform.Find("Background").transform.GetComponent<Image>();
        }
    }
    
    private void Start()
    {
        _fieldDrawBackgroundOriginalColor = _fieldDrawBackground.color;
    }

    
    /// <summary>
    /// The first call deals alternating energy and minion cards. The normal loop runs after it as
    /// well, but finds the slots that the first deal took, so no slot gets a second card.
    /// </summary>
    private bool __firstDraw = true;
    public void _DrawCardsOnTurn()
    {
        // One pass tries this many times and skips any try made while no pile is free.
        int cardShownTally = FindObjectOfType<_GameBarManager>()._CardShownOnHand;
        if (__firstDraw)
        {
            for (int i = 0; i < cardShownTally; i++)
            {
                if (!this._GameBarController.__CheckIsAnyFieldPileFree())
                {
                    continue;
                }
            
                // Even indexes pass 1 and odd ones pass 0. A fixed choice also skips the level
                // roll, so any minion dealt here costs one energy. Example with 4 piles: energy,
                // minion, energy, minion.
                int choose = 1;
                if (i % 2 > 0)
                {
                    choose = 0;
                }
                // StartCoroutine runs _DrawNextCard up to its first yield at once, so the card
                // already sits in its pile when the next iteration checks for a free one.
                StartCoroutine(_DrawNextCard(choose));
            }
            
            __firstDraw = false;
        }
        
        for (int i = 0; i < cardShownTally; i++)
        {
            if (!this._GameBarController.__CheckIsAnyFieldPileFree())
            {
                continue;
            }
            StartCoroutine(_DrawNextCard());
        }
    }
    
    /// <summary>
    /// isRandom -1 means a random card type and a rolled minion level. 0 forces a minion and a
    /// positive value forces an energy card, both using minionLevel as given.
    /// </summary>
    public IEnumerator _DrawNextCard(int isRandom = -1, _EEnemyMinionLevel minionLevel = _EEnemyMinionLevel.Level_1)
    {
        GameObject _cardMinionPrefab = this._FieldDrawManager._CardMinionPrefab;
        GameObject _cardEnergyPrefab = this._FieldDrawManager._CardEnergyPrefab;
        Transform cardPileParent = this._GameBarController._GetNextFreeFieldPileFree();
        GameObject card = null;

        // r is 0, 1 or 2, and only 0 gives a minion, so a random draw is a minion one time in
        // three and an energy card otherwise.
        int r = UnityEngine.Random.Range(0, 3);
        if (isRandom != -1)
        {
            r = isRandom;
        }

        if (isRandom <= -1)
        {
            // Getting minion cards by random probabilities.
            int userChance = UnityEngine.Random.Range(0, 10);
            if (userChance == 0)
            {
                minionLevel = _EEnemyMinionLevel.Level_3;
            }
            
            if (userChance >= 1 && userChance <= 3)
            {
                minionLevel = _EEnemyMinionLevel.Level_2;
            }
        }
        
        if (r == 0)
        {
            if (minionLevel == _EEnemyMinionLevel.Level_1)
            {
                card = _GetFirstMinion().gameObject;
            }

            if (minionLevel == _EEnemyMinionLevel.Level_2)
            {
                card = _GetSecondMinion().gameObject;
            }
            
            if (minionLevel == _EEnemyMinionLevel.Level_3)
            {
                card = _GetThirdMinion().gameObject;
            }
            
            // SetParent keeps the world position, so the card starts at the draw field and the
            // loop below moves it onto the pile.
            card.transform.SetParent(cardPileParent);
            // The getters spawn minions with no field set. Marking this one as in the hand lets
            // the discard zone accept it.
            card.GetComponent<_CardMinionController>()._CurrentField = _EField.Hand;
        }
        else
        {
            card = Instantiate(_cardEnergyPrefab, transform.position, Quaternion.identity);
            card.transform.SetParent(cardPileParent);
        }

        // Runs 21 steps, each waiting at least one frame. Each card keeps its own velocity, as the
        // turn draw runs several of these coroutines at once.
        Vector3 velocity = _velocity;
        for (int j = 0; j <= _maxIAction; j++) // MaxCounter of animation frames.
        {
            // SmoothDamp reads Time.deltaTime, so the distance covered per step depends on the
            // frame rate rather than on _speedOfYield.
            card.transform.position = Vector3.SmoothDamp(card.transform.position, cardPileParent.transform.position, ref velocity, _speedOfDamp);
            yield return new WaitForSeconds(_speedOfYield);
        }
        
    }

    private float _speedOfYield = 0.002f; // yield speed.
    private float _speedOfDamp = 0.02f; // damp speed.
    private int _maxIAction = 20; // Draw card animation frames maximum number.
    private Vector3 _velocity= Vector3.zero; // Draw card animation starting velocity.
    
    #region Function Helpers.

    /// <summary>
    /// Only signals a full hand by tinting the field red; it draws nothing itself.
    /// </summary>
    public void _GetNextCard()
    {
        if (!this._GameBarController.__CheckIsAnyFieldPileFree())
        {
            _SetBackgroundToDenial();
            return;
        }
    }
    
    public Transform _GetFirstMinion()
    {
        // Samples the player's table on GameManager, not the enemy's cloned table.
        _CardMinionScriptable[] cardMinionDatabase = FindObjectOfType<GameManager>()._CardMinionDataTable;
        // Makes up to 1000 random picks for a card costing one energy, and throws if all of them
        // miss.
        for (int i = 0; i < 1000; i++)
        {
            int randomMinion = UnityEngine.Random.Range(0, cardMinionDatabase.Length);
            if (cardMinionDatabase[randomMinion]._EnergyNeeded == 1)
            {
                GameObject cardCloneMinion = Instantiate(this._FieldDrawManager._CardMinionPrefab, transform.position, Quaternion.identity);
                cardCloneMinion.transform.SetParent(transform);
                _CardMinionController _cardMinionCloneController = cardCloneMinion.GetComponent<_CardMinionController>();
                _cardMinionCloneController._InjectDataStat(cardMinionDatabase[randomMinion]);
                // The field stays Null until a caller places the card: _DrawNextCard sets it to
                // the hand and _FieldBattleController sets it to the battlefield.
                _cardMinionCloneController._CurrentField = _EField.Null;
                
                return cardCloneMinion.transform;
            }
        }

        throw new Exception("Out of boundaries - _GetFirstMinion()");
    }

    public Transform _GetSecondMinion()
    {
        // Same search as _GetFirstMinion, for cards costing two energy.
        _CardMinionScriptable[] cardMinionDatabase = FindObjectOfType<GameManager>()._CardMinionDataTable;
        for (int i = 0; i < 1000; i++)
        {
            int randomMinion = UnityEngine.Random.Range(0, cardMinionDatabase.Length);
            if (cardMinionDatabase[randomMinion]._EnergyNeeded == 2)
            {
                GameObject cardCloneMinion = Instantiate(this._FieldDrawManager._CardMinionPrefab, transform.position, Quaternion.identity);
                cardCloneMinion.transform.SetParent(transform);
                _CardMinionController _cardMinionCloneController = cardCloneMinion.GetComponent<_CardMinionController>();
                _cardMinionCloneController._InjectDataStat(cardMinionDatabase[randomMinion]);
                _cardMinionCloneController._CurrentField = _EField.Null;
                
                return cardCloneMinion.transform;
            }
        }

        throw new Exception("Out of boundaries - _GetSecondMinion()");
    }

    public Transform _GetThirdMinion()
    {
        // Same search, for cards costing three energy.
        _CardMinionScriptable[] cardMinionDatabase = FindObjectOfType<GameManager>()._CardMinionDataTable;
        for (int i = 0; i < 1000; i++)
        {
            int randomMinion = UnityEngine.Random.Range(0, cardMinionDatabase.Length);
            if (cardMinionDatabase[randomMinion]._EnergyNeeded == 3)
            {
                GameObject cardCloneMinion = Instantiate(this._FieldDrawManager._CardMinionPrefab, transform.position, Quaternion.identity);
                cardCloneMinion.transform.SetParent(transform);
                _CardMinionController _cardMinionCloneController = cardCloneMinion.GetComponent<_CardMinionController>();
                _cardMinionCloneController._InjectDataStat(cardMinionDatabase[randomMinion]);
                _cardMinionCloneController._CurrentField = _EField.Null;
                
                return cardCloneMinion.transform;
            }
        }

        throw new Exception("Out of boundaries - _GetThirdMinion()");
    }


    public void _SetBackgroundToOrg()
    {
        _fieldDrawBackground.color = _fieldDrawBackgroundOriginalColor;
    }

    public void _SetBackgroundToApproval()
    {
        _fieldDrawBackground.color = _fieldDrawBackgroundApprovalColor;
    }

    public void _SetBackgroundToDenial()
    {
        _fieldDrawBackground.color = _fieldDrawBackgroundDenialColor;
    }

    #endregion
}
