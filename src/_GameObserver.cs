/// <summary>
/// Observer pair: a controller attaches and detaches handlers and notifies them, and each handler
/// receives the current game state.
/// </summary>
public interface _IGameStatusHandler
{
    void _UpdateGameStateStatus(_EGameState gameCurrentState);
}

public interface _IGameStatusHandlerController
{
    void _Attach(_IGameStatusHandler observer);
    void _Detach(_IGameStatusHandler observer);
    void _Notify();
}
