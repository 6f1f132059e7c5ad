/*
 * Owns the enemy's card data and runs the enemy turn. Awake clones every asset in the table, so
 * changes made at runtime hit copies and not the assets. _PlayTurnOfEnemyComputerAction places one
 * energy on the enemy minion and, once the minion owes none, deals its attack to the player's
 * battlefield minion.
 */
using UnityEngine;

public class _EnemyGameManager : MonoBehaviour
{
    [Header("Enemy minion cards stats table.")]
    [SerializeField] private _CardMinionScriptable[] _EnemyCardMinionDataTable;
    public _CardMinionScriptable[] _EnemyCardMinionDataTableClone;
    
    [Header("Enemy minion prefab.")]
    public GameObject _EnemyCardMinionPrefab;
    
    #region Initilization
    void Awake()
    {
        /*
        Getting reference of minion cards over the array.
        If "Destroy" on this Unity compilation it is not going to "Destroy" the ScriptableObject real data.
        Only a clone.
        */
        _EnemyCardMinionDataTableClone = new _CardMinionScriptable[_EnemyCardMinionDataTable.Length];
        int o = 0;
        foreach (var _cardMinionData in _EnemyCardMinionDataTable)
        {
            _EnemyCardMinionDataTableClone[o] = Instantiate(_cardMinionData);
            o++;
        }
    }
    #endregion
    
    public _CardMinionScriptable _GetRandomCardMinionScriptableData()
    {
        // Reads the serialized table rather than the clone, so it works even if called before this
        // Awake. It returns a fresh copy on each call.
        int r = Random.Range(0, _EnemyCardMinionDataTable.Length);
        return Instantiate(_EnemyCardMinionDataTable[r]);
    }

    public void _PlayTurnOfEnemyComputerAction()
    {
        _EnemyFieldController _enemyFieldController = FindObjectOfType<_EnemyFieldController>();
        var _enemySideFieldHandSlotReference = _enemyFieldController.transform;
        _EnemyCardMinionController _enemyCardMinionController = _enemySideFieldHandSlotReference.GetComponentInChildren<_EnemyCardMinionController>();
        _enemyCardMinionController._AddEnergyCard();
        
        // Example with two energies needed: the first turn places one and stops here, and the
        // second turn places the last one and attacks in that same turn. Later turns attack every
        // time, because _AddEnergyCard has nothing left to place.
        if (!_enemyCardMinionController.__CanMinionAttackOrMoveBack())
        {
            return;
        }
        _FieldBattleController _fieldBattleController = FindObjectOfType<_FieldBattleController>();
        var _playerSideFieldBattleReference = _fieldBattleController.transform;
        _playerSideFieldBattleReference.GetComponentInChildren<_CardMinionController>()._GiveDamageToThisMinion(_enemyCardMinionController._CardData._Attack);
        _enemyCardMinionController._PlayVoice();
        Camera.main.transform.GetComponent<Animator>().SetTrigger("CameraShake");
        _enemyCardMinionController.transform.Find("Background").GetComponent<Animator>().SetTrigger("BackgroundAnim");
    }
}
