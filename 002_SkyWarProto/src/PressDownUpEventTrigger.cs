/*
 * Raises onPressDown and onPressUp UnityEvents from pointer down and up on this UI element;
 * pointer exit is received but does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PressDownUpEventTrigger : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{

    public UnityEvent onPressDown = new UnityEvent();
    public UnityEvent onPressUp = new UnityEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
        this.onPressDown.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.onPressUp.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {}

}
