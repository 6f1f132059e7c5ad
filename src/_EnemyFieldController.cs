/*
 * Spawns the enemy's minion when the scene starts, choosing its energy level from the saved
 * difficulty. _GetMinion can also spawn a minion of any level by sampling the enemy's cloned card
 * table and parenting the new card here.
 */
using UnityEngine;

public class _EnemyFieldController : MonoBehaviour
{
    public _EnemyGameManager _EnemyGameManager => FindObjectOfType<_EnemyGameManager>();
    
    private void Start()
    {
        // PlayerPrefs returns 0 for a missing key, so a missing saved difficulty, or any value
        // other than 2 or 3, gives a level 1 minion.
        int npcLevel = PlayerPrefs.GetInt("diff");
        if (npcLevel == 2)
        {
            _GetMinion(_EEnemyMinionLevel.Level_2);
            return;
        }
        else if (npcLevel == 3)
        {
            _GetMinion(_EEnemyMinionLevel.Level_3);
            return;
        }
        _GetMinion(_EEnemyMinionLevel.Level_1);
    }
    
    public void _GetFirstMinion()
    {
    }
    
    public Transform _GetMinion(_EEnemyMinionLevel _minionLevel = _EEnemyMinionLevel.Level_1)
    {
        _CardMinionScriptable[] cardMinionDatabase = _EnemyGameManager._EnemyCardMinionDataTableClone;
        int minionLevel = (int) _minionLevel;
        // Tries up to 1000 random picks for a card whose _EnergyNeeded equals the level's integer
        // value, and throws if every pick misses.
        for (int i = 0; i < 1000; i++)
        {
            int randomMinion = Random.Range(0, cardMinionDatabase.Length);
            if (cardMinionDatabase[randomMinion]._EnergyNeeded == minionLevel)
            {
                GameObject _minionAIGameObject = Instantiate(_EnemyGameManager._EnemyCardMinionPrefab, transform.position, Quaternion.identity);
                _minionAIGameObject.transform.SetParent(transform);
                _EnemyCardMinionController _enemyCardMinionController = _minionAIGameObject.GetComponent<_EnemyCardMinionController>();
                _enemyCardMinionController._InjectDataStat(cardMinionDatabase[randomMinion]);
                
                return _minionAIGameObject.transform;
            }
        }

        throw new System.Exception("Error!");
    }
}
