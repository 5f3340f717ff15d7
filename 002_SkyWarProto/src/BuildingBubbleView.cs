/*
 * Base class for the bubble icons a building shows above itself. Subclasses override the priority
 * and the show, hide and refresh hooks, and OnClick raises onClickHandler.
 */
using UnityEngine;

public class BuildingBubbleView : MonoBehaviour
{
    public delegate void OnClickHandler(BuildingBubbleView view);

    public event OnClickHandler onClickHandler;

    public virtual int GetPriority()
    {
        return 1;
    }

    public virtual void OnRefresh()
    {
    }

    public virtual void OnHide()
    {
    }

    public virtual void OnShow()
    {
    }

    protected virtual void OnClick()
    {
        if (onClickHandler != null)
        {
            onClickHandler(this);
        }
    }
}
