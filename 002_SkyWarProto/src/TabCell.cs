/*
 * A single tab. A click asks its TabController to select it unless it is already current, and the
 * controller then calls SelectTab on every cell, which raises OnSelected on the chosen cell and
 * OnUnselected on all the others.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class TabCell : BaseUI, IPointerClickHandler
{
    public TabController Controller;

    public UnityEngine.Events.UnityEvent OnSelected;
    public UnityEngine.Events.UnityEvent OnUnselected;
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Controller != null)
        {
            if (Controller.CurrentTab != this)
            {
                Controller.SelectTab(this);
            }
        }

    }

    public void SelectTab(TabCell chosen)
    {
        if (chosen == this)
        {
            if (OnSelected != null)
            {
                OnSelected.Invoke();
            }
        }
        else
        {
            if (OnUnselected != null)
            {
                OnUnselected.Invoke();
            }
        }

    }
}
