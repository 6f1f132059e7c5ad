/*
 * Lets an energy card be dragged with the pointer. It follows the pointer in world space while
 * held and, unless it has been attached to a minion, returns to its parent's position when
 * released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class _CardEnergyMovement : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    private Camera _camera;
    private CanvasGroup _canvasGroup;

    public _CardEnergyController _CardEnergyController { get { return GetComponent<_CardEnergyController>(); } }

    private void Awake()
    {
        _camera = Camera.main;
        _canvasGroup = GetComponent<CanvasGroup>();
    }// End of method Awake.

    public void OnBeginDrag(PointerEventData eventData)
    {
        Cursor.visible = true;
        // With raycasts off, the card under the pointer no longer takes the raycast, so the minion
        // beneath gets the hover and drop events.
        _canvasGroup.blocksRaycasts = false;
    }// End of method OnBeginDrag.

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 touchPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
        // The mouse position has z 0, which maps to a point at the camera's own depth, so z is
        // reset to 0.
        touchPosition.z = 0;
        transform.position = touchPosition;
    }// End of method OnDrag.

    public void OnEndDrag(PointerEventData eventData)
    {
        Cursor.visible = true;
        _canvasGroup.blocksRaycasts = true;
        if (!_CardEnergyController.__IsCardAttachedToMinion)
        {
            transform.position = transform.parent.position;
        }
    }// End of method OnEndDrag.
}// End of class _CardEnergyMovement.
