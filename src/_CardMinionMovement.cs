using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag handler for minion cards: the card follows the mouse and returns to its parent's position.
/// A successful drop has already moved it under its new parent.
/// </summary>
public class _CardMinionMovement : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    private Camera _camera;
    private CanvasGroup _canvasGroup;

    private void Awake()
    {
        _camera = Camera.main;
        _canvasGroup = GetComponent<CanvasGroup>();
    }// End of method Awake.

    public void OnBeginDrag(PointerEventData eventData)
    {
        Cursor.visible = true;
        // With raycasts off, the object under the pointer receives OnDrop.
        _canvasGroup.blocksRaycasts = false;
    }// End of method OnBeginDrag.

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 touchPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
        touchPosition.z = 0;
        transform.position = touchPosition;
    }// End of method OnDrag.

    public void OnEndDrag(PointerEventData eventData)
    {
        Cursor.visible = true;
        _canvasGroup.blocksRaycasts = true;
        transform.position = transform.parent.position;
    }// End of method OnEndDrag.
}// End of class _CardMinionMovement.
