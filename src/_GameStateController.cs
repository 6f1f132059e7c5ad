using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the turn. The Next button moves the state Draw, Place, Attack, EntTurn and back to Draw,
/// does what the new state asks, then passes it to every attached handler.
/// </summary>
public class _GameStateController : MonoBehaviour, _IGameStatusHandlerController
{
    private _EGameState _gameCurrentState = _EGameState.Null;
    private List<_IGameStatusHandler> _observers = new List<_IGameStatusHandler>();

    public void _Attach(_IGameStatusHandler observer)
    {
        _observers.Add(observer);
    }

    public void _Detach(_IGameStatusHandler observer)
    {
        _observers.Remove(observer);
    }

    public void _Notify()
    {
        foreach (var observer in _observers)
        {
            observer._UpdateGameStateStatus(_gameCurrentState);
        }
    }

    /// <summary>
    /// Next button. Null, before the first press, and EntTurn both lead to Draw.
    /// </summary>
    public void _NextGameState()
    {
        if (_gameCurrentState == _EGameState.EntTurn)
        {
            _gameCurrentState = _EGameState.Draw;
        }
        else
        {
            _gameCurrentState++;
        }

        switch (_gameCurrentState)
        {
            case _EGameState.Draw:
                FindObjectOfType<_InformactionController>()._DrawCards();
                FindObjectOfType<_FieldDrawController>()._DrawCardsOnTurn();
                break;
            case _EGameState.Place:
                // The Draw text has no timer of its own, so it is cleared here.
                FindObjectOfType<_InformactionController>()._ClearInfo();
                break;
            case _EGameState.Attack:
                _PlayTurnOfPlayerMinionAttack();
                break;
            case _EGameState.EntTurn:
                FindObjectOfType<_EnemyGameManager>()._PlayTurnOfEnemyComputerAction();
                break;
        }

        _Notify();
    }

    /// <summary>
    /// The player's battle minion attacks the enemy minion once it owes no energy, as the enemy
    /// does in _EnemyGameManager._PlayTurnOfEnemyComputerAction.
    /// </summary>
    private void _PlayTurnOfPlayerMinionAttack()
    {
        _CardMinionController _cardMinionController = FindObjectOfType<_FieldBattleController>().GetComponentInChildren<_CardMinionController>();
        if (!_cardMinionController.__CanMinionAttackOrMoveBack())
        {
            FindObjectOfType<_InformactionController>()._NotEnoughEnergy();
            return;
        }

        _EnemyCardMinionController _enemyCardMinionController = FindObjectOfType<_EnemyFieldController>().GetComponentInChildren<_EnemyCardMinionController>();
        _enemyCardMinionController._AddDamage(_cardMinionController._GetMinionAttackPoints());
        _cardMinionController._PlayMinionVoice();
        Camera.main.transform.GetComponent<Animator>().SetTrigger("CameraShake");
    }
}
