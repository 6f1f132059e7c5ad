/*
 * Hand-bar slot that counts as free only while its Addon child has no children; the bar controller
 * uses it to find where to place a card.
 */
using UnityEngine;

public class _GameBarSlotController : MonoBehaviour
{
    public Transform _GetFieldHandSlotAddonReference() => transform.Find("Addon").transform;

    public bool __IsThereFieldHandSlotFree()
    {
        if (_getChildNumber() < 1)
        {
            return true;
        }

        return false;
    }

    private int _getChildNumber()
    {
        return transform.Find("Addon").childCount;
    }
}
