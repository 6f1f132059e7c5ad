/*
 * Shows a status message in a TextMeshPro label and clears it after _constTimeToShow seconds.
 * _ShowText and _NotEnoughEnergy go through _prep, which restarts the countdown, and FixedUpdate
 * counts down and blanks the text at zero. _DrawCards and _ClearInfo set the text without touching
 * the timer.
 */
using TMPro;
using UnityEngine;

public class _InformactionController : MonoBehaviour
{
    public TextMeshProUGUI _InfoText;
    public float _constTimeToShow = 2f;
    private bool __infoNowShow;
    private bool __timeToShowMessage;
    private float _timeCurrent;

    private void Awake()
    {
        _timeCurrent = _constTimeToShow;
    }

    private void FixedUpdate()
    {
        if (__timeToShowMessage)//pokazuj wiadomosci
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step, so 2 seconds at a 0.02
            // step take 100 calls.
            _timeCurrent -= Time.deltaTime;
            if (_timeCurrent <= 0f)
            {
                _InfoText.text = "";
                __timeToShowMessage = false;
                // Reset so the next message starts from the full duration.
                _timeCurrent = _constTimeToShow;
            }
            return;
        }

    }
    /// <summary>
    /// Pokaz tekst przez okreslony czas
    /// </summary>
    public void _ShowText(string text)
    {
        _prep();
        _InfoText.text = text;
    }

    /// <summary>
    /// Niewystarczajacoe energie
    /// </summary>
    public void _NotEnoughEnergy()
    {
        _prep();
        _InfoText.text = "No enough energy cards!";
    }

    /// <summary>
    /// Draw cards!
    /// </summary>
    public void _DrawCards()
    {
        // The timer is not restarted, so a countdown already running will blank this prompt when
        // it expires.
        _InfoText.text = "Draw cards!";
    }

    public void _ClearInfo()
    {
        _InfoText.text = "";
    }

    private void _prep()
    {
        _InfoText.text = "";
        _timeCurrent = _constTimeToShow;
        __timeToShowMessage = true;
    }
}
