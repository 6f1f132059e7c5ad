// Stand-in for Unity's engine: the event system's pointer handlers and drag-and-drop delivery.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public static class EventSystem
    {
        /// <summary>
        /// A drag of 'from' dropped on 'to': begin drag and drag on the dragged object, the
        /// pointer entering 'to' and its parents, the drop, the pointer leaving the objects it
        /// started over, and the end of the drag. Each goes to enabled handlers on active objects.
        /// </summary>
        public static void DragAndDrop(GameObject from, GameObject to)
        {
            var eventData = new PointerEventData { pointerDrag = Nearest<IDragHandler>(from) };
            var left = Chain(from);
            left.RemoveAll(Chain(to).Contains);
            var dragged = eventData.pointerDrag;
            Input.mousePosition = new Vector3(to.transform.position.x, to.transform.position.y, 0);
            if (dragged != null)
            {
                Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(eventData));
                Send<IDragHandler>(dragged, h => h.OnDrag(eventData));
            }
            // Unity sends no pointer enter to ancestors that 'to' shares with the object the
            // pointer left; here every object from 'to' up to its root gets one.
            foreach (var gameObject in Chain(to)) Send<IPointerEnterHandler>(gameObject, h => h.OnPointerEnter(eventData));
            var target = Nearest<IDropHandler>(to);
            if (target != null) Send<IDropHandler>(target, h => h.OnDrop(eventData));
            foreach (var gameObject in left) Send<IPointerExitHandler>(gameObject, h => h.OnPointerExit(eventData));
            if (dragged != null) Send<IEndDragHandler>(dragged, h => h.OnEndDrag(eventData));
        }

        private static List<GameObject> Chain(GameObject gameObject)
        {
            var chain = new List<GameObject>();
            for (var t = gameObject.transform; t != null; t = t.parent) chain.Add(t.gameObject);
            return chain;
        }

        private static List<T> Handlers<T>(GameObject gameObject)
        {
            var handlers = new List<T>();
            if (!gameObject.activeInHierarchy) return handlers;
            foreach (var handler in gameObject.GetComponents<T>())
            {
                // Unity also sends events to handlers that are not Behaviours; here only enabled
                // Behaviours receive them.
                if (handler is Behaviour behaviour && behaviour.enabled) handlers.Add(handler);
            }
            return handlers;
        }

        private static GameObject Nearest<T>(GameObject gameObject)
        {
            foreach (var candidate in Chain(gameObject))
            {
                if (Handlers<T>(candidate).Count > 0) return candidate;
            }
            return null;
        }

        private static void Send<T>(GameObject gameObject, Action<T> call)
        {
            foreach (var handler in Handlers<T>(gameObject))
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
