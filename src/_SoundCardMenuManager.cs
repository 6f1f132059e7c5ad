using UnityEngine;

/// <summary>
/// Each public method plays one clip from its own AudioSource.
/// </summary>
public class _SoundCardMenuManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource pobranieZDeckaSound;
    [SerializeField]
    private AudioSource przelozenieKartySound;
    [SerializeField]
    private AudioSource odwrocenieKartyDoGorySound;

    void Start()
    {
        
    } // End of method Start.

    void Update()
    {
        
    } // End of method Update.

    public void _pobranieZDeckSound()
    {
        pobranieZDeckaSound.Play();
    } // End of method _pobranieZDeckSound.

    public void _przelozenieKartySound()
    {
        przelozenieKartySound.Play();
    } // End of method _przelozenieKartySound.

    public void _odwrocenieKartyDoGorySound()
    {
        odwrocenieKartyDoGorySound.Play();
    } // End of method _odwrocenieKartyDoGorySound.
}// End of class _SoundCardMenuManager.
