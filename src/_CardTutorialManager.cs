/*
 * Plays a timed tutorial. Each frame it advances an elapsed clock and passes it, with each
 * scenario entry's start and end times, audio and object, to a step helper at the same index; at
 * 85 seconds it stores level 1 and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class _CardTutorialManager : MonoBehaviour
{
    [SerializeField] private _SHowToScenario[] _scenario;
    [SerializeField] private float _time;
    private _PlayStep[] _playStep;

    private void Awake()
    {
        Time.timeScale = 1;
        // One helper per scenario entry, matched by index, so both arrays keep the same length.
        _playStep = new _PlayStep[_scenario.Length];
        for (int i = 0; i < _playStep.Length; i++)
        {
            _playStep[i] = new _PlayStep();
        }
    }

    void Update()
    {
        _time += Time.deltaTime;


        int I = 0;
        foreach (var item in _scenario)
        {
            _playStep[I]._Show(_time, item._timeStart, item._timeEnd, item._audio, item._gobject);
            I++;
        };

        if (_time >= 85)
        {
            PlayerPrefs.DeleteKey("Level");
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.Save();
            SceneManager.LoadScene("MenuScene");
        }
    }
}
