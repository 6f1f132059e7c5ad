using UnityEngine;

public class _CardMinionManager : MonoBehaviour
{
    /// <summary>
    /// X spacing between energy cards attached to a creature. It is also subtracted from each
    /// card's sorting order.
    /// </summary>
    public float _CardEnergyXJumpPostion = 10f;
}// End of class _CardMinionManager.
