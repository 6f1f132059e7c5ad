/// <summary>
/// Enemy minion levels numbered 1 to 3; there is no zero member.
/// </summary>
public enum _EEnemyMinionLevel
{
    Level_1 = 1, 
    Level_2 = 2, 
    Level_3 = 3
} 
