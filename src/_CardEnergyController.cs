/*
 * Gives a freshly spawned energy card a random colour at start and shows it. One of three types is
 * picked with equal chance, and the matching big and small sprites are copied from the scene's
 * sprite holder onto the card's two portrait images.
 */
using UnityEngine;
using UnityEngine.UI;

public class _CardEnergyController : MonoBehaviour
{
    [Header("Portraits.")]
    public Image _CardEnergyBigPortrait;
    public Image _CardEnergySmallPortrait;

    public _EEnergyType _CardEnergyType;

    /// <summary>
    /// Read by the drag handler when a drag ends; while false, the card returns to its parent's
    /// position.
    /// </summary>
    public bool __IsCardAttachedToMinion = false;

    /// <summary>
    /// Searches the scene on every read, so each access during the colour pick repeats the lookup.
    /// </summary>
    public _CardEnergyManager _CardEnergyManager { get { return FindObjectOfType<_CardEnergyManager>(); } }

    private void Start()
    {
        _randomCardEnergyType();
    }// End of method Start.

    private void _randomCardEnergyType()
    {
        int randNumber = Random.Range(0, 3);
        if (randNumber == 0)
        {
            _CardEnergyType = _EEnergyType.Red;
            _CardEnergyBigPortrait.sprite = _CardEnergyManager._EnergyRedSpriteBig;
            _CardEnergySmallPortrait.sprite = _CardEnergyManager._EnergyRedSpriteSmall;
        }
        else if (randNumber == 1)
        {
            _CardEnergyType = _EEnergyType.Green;
            _CardEnergyBigPortrait.sprite = _CardEnergyManager._EnergyGreenSpriteBig;
            _CardEnergySmallPortrait.sprite = _CardEnergyManager._EnergyGreenSpriteSmall;
        }
        else if (randNumber == 2)
        {
            _CardEnergyType = _EEnergyType.Blue;
            _CardEnergyBigPortrait.sprite = _CardEnergyManager._EnergyBlueSpriteBig;
            _CardEnergySmallPortrait.sprite = _CardEnergyManager._EnergyBlueSpriteSmall;
        }
    }// End of method _randomCardEnergyType.
}// End of class _CardEnergyController.
