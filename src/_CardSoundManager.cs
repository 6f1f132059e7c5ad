using UnityEngine;

/// <summary>
/// Shows the end of game panels, hidden until the match ends, each with its sound.
/// </summary>
public class _CardSoundManager : MonoBehaviour
{
    [Header("End of game panels.")]
    public GameObject _WinPanel;
    public GameObject _LosePanel;

    [Header("End of game sounds.")]
    public AudioSource _WinSound;
    public AudioSource _LoseSound;

    public void _WinPanelActive()
    {
        _WinPanel.SetActive(true);
        _WinSound.Play();
    }// End of method _WinPanelActive.

    public void _LosePanelActive()
    {
        _LosePanel.SetActive(true);
        _LoseSound.Play();
    }// End of method _LosePanelActive.
}// End of class _CardSoundManager.
