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
        // GetComponent returns the first AudioSource on the same GameObject, which is the assigned
        // source unless that object holds several.
        audio2 = pobranieZDeckaSound.GetComponent<AudioSource>();
        audio3 = przelozenieKartySound.GetComponent<AudioSource>();
        audio4 = odwrocenieKartyDoGorySound.GetComponent<AudioSource>();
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
