using UnityEngine;

/// <summary>
/// One action per turn: placing or benching a minion, giving energy or taking a card back to the
/// hand spends it, and it comes back when the state becomes Draw.
/// </summary>
public class _GameStateManager : MonoBehaviour, _IGameStatusHandler
{
    private bool __actionDone;

    private void Start()
    {
        FindObjectOfType<_GameStateController>()._Attach(this);
    }

    public bool __ActionDone()
    {
        return __actionDone;
    }

    public void _ActionHasBeenDone()
    {
        __actionDone = true;
    }

    public void _UpdateGameStateStatus(_EGameState gameCurrentState)
    {
        if (gameCurrentState == _EGameState.Draw)
        {
            __actionDone = false;
        }
    }
}
