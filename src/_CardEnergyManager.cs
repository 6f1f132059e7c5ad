/*
 * Holds the big and small sprite for each of the three energy colours, which energy cards copy
 * from when they pick their colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class _CardEnergyManager : MonoBehaviour
{
    [Header("Energy sprites.")]
    public Sprite _EnergyRedSpriteBig;
    public Sprite _EnergyGreenSpriteBig;
    public Sprite _EnergyBlueSpriteBig;

    public Sprite _EnergyRedSpriteSmall;
    public Sprite _EnergyGreenSpriteSmall;
    public Sprite _EnergyBlueSpriteSmall;
}// End of class _CardEnergyManager.
