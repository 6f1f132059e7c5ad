/// <summary>
/// Turn phases Draw, Place, Attack and EntTurn numbered 1 to 4, with Null as the zero default.
/// </summary>
public enum _EGameState
{
    Null = 0,
    Draw = 1,
    Place = 2,
    Attack = 3,
    EntTurn = 4
}
