/*
 * Adds empty create, open and close hooks to BaseUI for subclasses.
 */
using UnityEngine;

public class BaseUIModule : BaseUI
{
    public virtual void OnCreateModule()
    {
    }

    public virtual void OnOpenModule()
    {
    }

    public virtual void OnCloseModule()
    {
    }
}
