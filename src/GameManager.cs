/*
 * Keeps runtime copies of the minion card assets and hands out random ones. Awake clones each
 * entry of the serialized original array with Instantiate, so the copies can be changed without
 * altering the assets themselves. The random getter rebuilds the copies when the table is empty,
 * and Start sets frame pacing.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Header("Small energy sprite reference.")]
    public Sprite _EnergyRedSmallMinion;
    public Sprite _EnergyBlueSmallMinion;
    public Sprite _EnergyGreeSmallMinion;

    [Header("Minion cards stats table.")]
    [SerializeField] private _CardMinionScriptable[] _CardMinionDataTableOrg;
    public _CardMinionScriptable[] _CardMinionDataTable;

    private void Awake()
    {
        // A lost match leaves timeScale at 0, so a new game sets it back as the tutorial does.
        Time.timeScale = 1;
        _CardMinionDataTable = new _CardMinionScriptable[_CardMinionDataTableOrg.Length];
        int I = 0;
        foreach (var item in _CardMinionDataTableOrg)
        {
            _CardMinionDataTable[I] = Instantiate(_CardMinionDataTableOrg[I]);
            I++;
        }
    }

    /// <summary>
    /// Zwraca dane losowej karty
    /// </summary>
    /// <returns>referencja na tablice danych skryptowalnych</returns>
    public _CardMinionScriptable _GetRandomCardMinionScriptableData()
    {
        if (_CardMinionDataTable.Length == 0)
        {
            ReloadAwake();
        }
        // The integer overload of Random.Range excludes its upper bound, so with 5 cards the index
        // is 0 to 4.
        int whatCardNumber = Random.Range(0, _CardMinionDataTable.Length);
        return _CardMinionDataTable[whatCardNumber];
    }

    private void Start()
    {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Repeats the copying step of Awake without touching timeScale.
    /// </summary>
    private void ReloadAwake()
    {
        _CardMinionDataTable = new _CardMinionScriptable[_CardMinionDataTableOrg.Length];
        int I = 0;
        foreach (var item in _CardMinionDataTableOrg)
        {
            _CardMinionDataTable[I] = Instantiate(_CardMinionDataTableOrg[I]);
            I++;
        }
    }
}
