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

    private AudioSource audio2;
    private AudioSource audio3;
    private AudioSource audio4;

    void Start()
    {
        // The assigned sources are used as they are: GetComponent would return the first
        // AudioSource on their GameObject, the same one for all three when they share it.
        audio2 = pobranieZDeckaSound;
        audio3 = przelozenieKartySound;
        audio4 = odwrocenieKartyDoGorySound;
    } // End of method Start.

    void Update()
    {
        
    } // End of method Update.

    public void _pobranieZDeckSound()
    {
        audio2.Play();
    } // End of method _pobranieZDeckSound.

    public void _przelozenieKartySound()
    {
        audio3.Play();
    } // End of method _przelozenieKartySound.

    public void _odwrocenieKartyDoGorySound()
    {
        audio4.Play();
    } // End of method _odwrocenieKartyDoGorySound.
}// End of class _SoundCardMenuManager.
