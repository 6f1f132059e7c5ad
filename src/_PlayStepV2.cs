/*
 * Repeats the _Show sequence of _PlayStep in a separate class. One call arms the step once the
 * time reaches the start, and the next call shows the object and plays the audio.
 */
using UnityEngine;
public class _PlayStepV2
{
	private bool _StepShown = false;
    private bool _TimeToShow = false;
    private bool _AlreadyStarted = false;
    private bool _AudioPlayed = false;

    public void _Show(float time, float timeStart, float timeEnd, AudioSource audio = null, GameObject gobject = null)
    {
        if (_StepShown == true) return;
        // Reaching the end hides the object and marks the step finished, so this instance ignores
        // all later calls.
        if (time >= timeEnd)
        {
            if (gobject != null) gobject.SetActive(false);
            _StepShown = true;
            return;
        }
        if (_TimeToShow == true)
        {
            if (gobject != null) gobject.SetActive(true);
            if (audio != null) audio.Play();
            _TimeToShow = false;
            return;
        }
        if (time >= timeStart && _AlreadyStarted == false)
        {
            _TimeToShow = true;
            _AlreadyStarted = true;
        }
    }
}
