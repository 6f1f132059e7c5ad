/// <summary>
/// Card zones from Hand to Graveyard, with Null as the zero default.
/// </summary>
public enum _EField
{
    Null = 0,
    Hand = 1,
    Standfield = 2, 
    Battlefield = 3,
    Discard = 4,
    Graveyard = 5
}
