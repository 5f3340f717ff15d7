/*
 * Returns the nearest Canvas on this object or its ancestors; subclasses may override.
 */
using UnityEngine;

public class UICanvasLocator : MonoBehaviour
{
	public virtual Canvas GetCanvas()
	{
		return GetComponentInParent<Canvas>();
	}
}
