/*
 * Runs a one-shot timed step that is polled with a running time. Once the time reaches the start,
 * the step arms itself, and the following call shows the object and plays the audio. When the time
 * reaches the end, the object is hidden and every later call does nothing. The flags belong to the
 * instance, so each step needs its own instance, and _Show and _ShowObject share the same flags.
 */
using UnityEngine;
public class _PlayStep
{
	private bool _StepShown = false;
    private bool _TimeToShow = false;
    private bool _AlreadyStarted = false;
    private bool _AudioPlayed = false;

    public void _Show(float time, float timeStart, float timeEnd, AudioSource audio = null, GameObject gobject = null)
    {
        if (_StepShown == true) return;
        // The end check runs before the show check, so if the time jumps past the end before the
        // step is shown, the object is only hidden and never shown.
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
        // Arming and showing happen on separate calls. With start 2 and end 5, a call at 2.1 arms
        // the step, a call at 2.2 shows it, and a call at 5.0 hides it.
        if (time >= timeStart && _AlreadyStarted == false)
        {
            _TimeToShow = true;
            _AlreadyStarted = true;
        }
    }
    public void _ShowObject(float time, float timeStart, float timeEnd,  GameObject gobject = null)
    {
        if (_StepShown == true) return;
        if (time >= timeEnd)
        {
            if (gobject != null) gobject.SetActive(false);
            _StepShown = true;
            return;
        }
        if (_TimeToShow == true)
        {
            if (gobject != null) gobject.SetActive(true);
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
