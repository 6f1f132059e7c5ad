/*
 * Serializable settings for one timed step: label, start and end times, audio and object.
 */
using UnityEngine;

[System.Serializable]
public struct _SHowToScenario
{
    public string _description;
    public float _timeStart;
    public float _timeEnd;
    public AudioSource _audio;
    public GameObject _gobject;
}
